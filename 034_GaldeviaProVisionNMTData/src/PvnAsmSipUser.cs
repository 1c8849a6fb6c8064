using System.Collections.Generic;
using System.IO;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.HSMT.Data;
using Sip = Galdevia.ProVision.HSMT.Data.PvnAsmSipUser;

namespace Galdevia.ProVision.NMT.Data
{
    /// <summary>
    /// Writes the migrated CS1K sets as SIP users into the forms of a Session Manager (SMGR)
    /// config: the user, its communication profile and its labelled buttons. The forms and their
    /// field IDs are those HSMT's PvnAsmSipUser (024) names; every record is keyed by the login
    /// name (extension@domain).
    /// </summary>
    public class PvnAsmSipUser
    {
        private static readonly string[] FORMS = { Sip.SIP_USER_FORM, Sip.COMM_PROFILE_FORM, Sip.BUTTONS_FORM };

        #region Types

        /// <summary>
        /// A set to become a SIP user; without a domain it has no login name.
        /// </summary>
        public struct Nortel_Cpnd
        {
            public string Extension;
            public string Domain;
            public string FirstName;
            public string LastName;
            public string SetType;
            public string Language;

            public Nortel_Cpnd(string extension, string domain, string firstName, string lastName, string setType, string language)
            {
                Extension = extension;
                Domain = domain;
                FirstName = firstName;
                LastName = lastName;
                SetType = setType;
                Language = language;
            }

            public string LoginName
            {
                get { return string.IsNullOrEmpty(Domain) ? "" : Extension + "@" + Domain; }
            }
        }

        /// <summary>
        /// The data of a CM button; FeatureInfo tells which of the button's data fields take them.
        /// </summary>
        public struct Nortel_KeyData
        {
            public CMFeatureInfo FeatureInfo;
            public string[] Data;

            public Nortel_KeyData(CMFeatureInfo featureInfo, string data1, string data2, string data3)
            {
                FeatureInfo = featureInfo;
                Data = new string[] { data1, data2, data3 };
            }
        }

        /// <summary>
        /// A labelled button of a SIP user; KeyNum is its position ("3", "F9", "E33" on a module).
        /// </summary>
        public struct Nortel_Buttons
        {
            public string Extension;
            public string Domain;
            public string KeyNum;
            public string Feature;
            public string Label;
            public Nortel_KeyData KeyData;

            public Nortel_Buttons(string extension, string domain, string keyNum, string feature, string label, Nortel_KeyData keyData)
            {
                Extension = extension;
                Domain = domain;
                KeyNum = keyNum;
                Feature = feature;
                Label = label;
                KeyData = keyData;
            }
        }

        #endregion

        private static readonly PvnAsmSipUser mInstance = new PvnAsmSipUser();

        private readonly List<Nortel_Cpnd> mNortelCpnd = new List<Nortel_Cpnd>();
        private readonly List<Nortel_Buttons> mNortelButtons = new List<Nortel_Buttons>();
        private readonly Dictionary<string, List<NetTableRecord>> mAsmTableRecs = new Dictionary<string, List<NetTableRecord>>();
        // Login names of the users added since the last Load; only they take buttons.
        private readonly HashSet<string> mAddedUsers = new HashSet<string>();
        private string mAsmConfig;
        private NMTDataSet mData;

        private PvnAsmSipUser()
        {
        }

        public static PvnAsmSipUser Instance
        {
            get { return mInstance; }
        }

        public List<Nortel_Cpnd> NortelCpnd { get { return mNortelCpnd; } }
        public List<Nortel_Buttons> NortelButtons { get { return mNortelButtons; } }

        /// <summary>
        /// The records of the SMGR forms by form name; empty when the config could not be loaded.
        /// </summary>
        public Dictionary<string, List<NetTableRecord>> AsmTableRecs { get { return mAsmTableRecs; } }

        public void AddSetCpnd(Nortel_Cpnd cpnd)
        {
            mNortelCpnd.Add(cpnd);
        }

        public void AddSetButtons(Nortel_Buttons button)
        {
            mNortelButtons.Add(button);
        }

        /// <summary>
        /// Reads the SMGR forms of the config; a form the config lacks starts empty.
        /// </summary>
        public void Load(string asmConfig, NMTDataSet data)
        {
            mAsmConfig = asmConfig;
            mData = data;
            mAddedUsers.Clear();
            mAsmTableRecs.Clear();
            if (!Directory.Exists(asmConfig))
            {
                data.DoLog("Error", "SMGR config " + asmConfig + " not found.");
                return;
            }
            foreach (string form in FORMS)
            {
                string path = FormPath(form);
                mAsmTableRecs.Add(form, File.Exists(path) ? BaseDevice.LoadForm(path) : new List<NetTableRecord>());
            }
        }

        /// <summary>
        /// Replacing the sets replaces all SIP users of the config.
        /// </summary>
        public void ClearAsmTables(NMTConfig.REPLACE replace)
        {
            if (replace != NMTConfig.REPLACE.ReplaceExisiting)
            {
                return;
            }
            foreach (List<NetTableRecord> records in mAsmTableRecs.Values)
            {
                records.Clear();
            }
        }

        /// <summary>
        /// Adds the user and its communication profile. A user already in the config is kept when
        /// only new sets are added, else replaced with all its records.
        /// </summary>
        public bool AddSipUsers(Nortel_Cpnd cpnd)
        {
            string login = cpnd.LoginName;
            if (mAsmTableRecs[Sip.SIP_USER_FORM].Exists(r => r.Get(HSMTDataSet.LOGIN_NAME_FID) == login))
            {
                if (NMTConfig.Instance.Replace == NMTConfig.REPLACE.AddIfNotDefined)
                {
                    mData.DoLog("Warning", "SIP user " + login + " skipped as already present.");
                    return false;
                }
                foreach (List<NetTableRecord> records in mAsmTableRecs.Values)
                {
                    records.RemoveAll(r => r.Get(HSMTDataSet.LOGIN_NAME_FID) == login);
                }
                mData.DoLog("Warning", "SIP user " + login + " replaced.");
            }

            NetTableRecord user = NewRecord(Sip.SIP_USER_FORM, login);
            user.Set(Sip.FIRST_NAME_FID, cpnd.FirstName);
            user.Set(Sip.LAST_NAME_FID, cpnd.LastName);
            user.Set(Sip.LANGUAGE_FID, cpnd.Language);
            NetTableRecord profile = NewRecord(Sip.COMM_PROFILE_FORM, login);
            profile.Set(Sip.EXTENSION_FID, cpnd.Extension);
            profile.Set(Sip.SET_TYPE_FID, cpnd.SetType);
            mAddedUsers.Add(login);
            return true;
        }

        /// <summary>
        /// Adds the button to its user; its data go into the data fields ButtonChanger.txt names
        /// for its feature.
        /// </summary>
        public bool AddSipUserButton(Nortel_Buttons button)
        {
            string login = new Nortel_Cpnd(button.Extension, button.Domain, "", "", "", "").LoginName;
            if (!mAddedUsers.Contains(login))
            {
                return false;
            }
            NetTableRecord record = NewRecord(Sip.BUTTONS_FORM, login);
            record.Set(HSMTDataSet.NUMBER_FID, button.KeyNum);
            record.Set(HSMTDataSet.FEATURE_TYPE_FID, button.Feature);
            CMFeatureInfo info = button.KeyData.FeatureInfo;
            int next = 0;
            for (int i = 0; i < info.GetNumData(button.Feature) && i < Sip.DATA_FIDS.Length; i++)
            {
                if (!string.IsNullOrEmpty(info.GetParam(button.Feature, i)) && next < button.KeyData.Data.Length)
                {
                    record.Set(Sip.DATA_FIDS[i], button.KeyData.Data[next++]);
                }
            }
            record.Set(HSMTDataSet.LABEL_FID, button.Label);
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
            record.Set(HSMTDataSet.LOGIN_NAME_FID, login);
            record.Set(HSMTDataSet.GENERATED_FID, HSMTDataSet.MARK_TO_SEND);
            mAsmTableRecs[form].Add(record);
            return record;
        }
    }
}
