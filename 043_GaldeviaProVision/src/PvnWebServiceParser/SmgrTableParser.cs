/*
 * Turns the agency's site data into records for a set of PVN tables: SIP users, their
 * communication profiles and addresses, buttons, associated contacts, street addresses, stations,
 * bridged-appearance (BLA) buttons and SIP dial patterns. CreateTables drives the work. For each
 * station it runs a fixed sequence of Create methods. Each one opens a table, builds a composite
 * record key, checks it with HasKey, fills fields through UpdatePvnRecord, writes with
 * UpdatePvnTable and closes the table. BLA buttons run after all stations and share
 * m_loginEntryCount, a per-login record of the next function-key number, plus the eFeatureVal
 * counter. Dial patterns are written once at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Net.Mail;

using Galdevia.ProVision.Importer;
using Galdevia.ProVision.JsonSiteData;

using static Galdevia.ProVision.PvnWebServiceParser.JsontoPvnParser;

namespace Galdevia.ProVision.PvnWebServiceParser
{
    internal class SmgrTableParser : TableParser
    {
        /// <summary>
        /// These three values are written unchanged into every communication profile record as the
        /// endpoint port, voicemail and SIP trunk.
        /// </summary>
        private const string TORSARIX_CLOUD_EP_PORT = "S00006";
        private const string TORSARIX_CLOUD_VM = "5551106000";
        private const string TORSARIX_CLOUD_SIP_TRK = "rp821";
        private bool mSkipNewData;
        private string mConfigPath;
        /// <summary>
        /// Each station gets up to one address record per entry, processed in this order. A key
        /// already present stops the method, so the types after it are skipped for that station.
        /// </summary>
        private List<string> m_lSipUserCommProAddrType = new List<string>() { "Galdevia E.164", "Galdevia SIP", "Galdevia Presence/IM", "Other Email" };

        /// <summary>
        /// Holds a (login, next function-key number) pair per login. UpdateValueInBLATuple replaces
        /// entries, while BtnDataPos appends a (login, 2) pair for each "sip-sobsrv" button.
        /// GetFeatureValue reads the first pair found for a login.
        /// </summary>
        private List<Tuple<string, int>> m_loginEntryCount = new List<Tuple<string, int>>();

        /// <summary>
        /// The profile name goes into the record keys and "name" fields of the profile, address,
        /// button and station tables.
        /// </summary>
        private string commProfileName = "Primary";

        /// <summary>
        /// Numbers the "E" buttons. It is never reset, so it keeps counting across every BLA group
        /// handled by this instance: the first E button is E1, the next E2, and so on.
        /// </summary>
        private int eFeatureVal = 1;

        /// <summary>
        /// skipNewData only matters when configPath is non-empty. configPath is also passed on to
        /// the base class.
        /// </summary>
        public SmgrTableParser(JsonSiteData.TorsaRixData agency, AuraDevice device, string RulesXmlLoc, string ResultsLoc, BackgroundWorker bgWkr,
            string configPath = "", bool skipNewData = false) : base(agency, device, RulesXmlLoc, ResultsLoc, bgWkr, configPath)
        {
            mConfigPath = configPath;
            mSkipNewData = skipNewData;
        }

        public override void CreateTables()
        {
            // With no station data the method returns before the BLA buttons, dial patterns and
            // progress update.
            if (m_TorsarixAgency.stationData == null)
                return;

            foreach (StationData stationData in m_TorsarixAgency.stationData)
            {
                // CreateSipUserButtons runs for every station before any BLA group is handled. Any
                // "sip-sobsrv" login entries it records are therefore already in m_loginEntryCount
                // when BLA numbering starts.
                CreateSipUser(stationData);
                CreateSipUserCommProfile(stationData);
                CreateSipUserCommProfileAddr(stationData);
                CreateSipUserButtons(stationData);
                CreateSipUserAssocContacts(stationData);

                CreateSipUserAddress(stationData);

                //Create new sip user station
                CreateSipUserStation(stationData);
            }

            // BLA groups are processed only after all stations, so numbering continues after each
            // login's entries from the earlier steps.
            if (m_TorsarixAgency.BLA != null)
            {
                foreach (BLA bla in m_TorsarixAgency.BLA)
                {
                    CreateSipUserBLAButtons(bla);
                }
            }

            CreateSipDialPattern();

            // Progress is reported with the device enum cast to int.
            UpdateBackgroundWorker((int)m_device);
        }

        private void CreateSipUser(StationData station)
        {
            var table = CreatePvnTable("sip user");
            // must be unique for each record in this table
            var recordKey = $"{station.phoneNumber}@{CLOUD_DOMAIN}";
            // Duplicate rule shared by every Create method: with a config path, an existing key is
            // skipped only when skipNewData is true, and otherwise the record is written again;
            // without a config path, an existing key always stops the method.
            if (!String.IsNullOrEmpty(mConfigPath))
            {
                if (table.HasKey(recordKey) && mSkipNewData == true)
                {
                    ClosePvnTable(ref table);
                    return;
                }
            }
            else if (table.HasKey(recordKey))
            {
                ClosePvnTable(ref table);
                return;
            }

            UpdatePvnRecord("login_name", recordKey);

            string fullName = station.name; //eg "Last, First"
            string firstName = "";
            string lastName = "";

            // station.name must be non-null. "Smith, Jane" gives last "Smith" and first " Jane",
            // keeping the space because nothing trims it. "A, B, C" keeps only "A" and " B". A
            // name with no comma, or starting with a comma such as ",Jane", goes whole into
            // lastName and leaves firstName empty.
            if (fullName.Contains(",") & (!fullName.StartsWith(",")))
            {
                lastName = fullName.Split(',')[0];
                firstName = fullName.Split(',')[1];
            }
            else
            {
                lastName = fullName;
            }

            UpdatePvnRecord("last_name", lastName);
            UpdatePvnRecord("first_name", firstName);

            // compute the comm password from the station phone number
            string commPassword = CreatePassword(station.phoneNumber);

            UpdatePvnRecord("Comm Password", commPassword);

            UpdatePvnRecord("user_type", "basic");

            UpdatePvnRecord("SMGR Login Password", "<SMGR_LOGIN_PASSWORD>");

            UpdatePvnRecord("end_user", "y");

            UpdatePvnRecord("language", "English (United States)");

            UpdatePvnRecord("generated", "n");

            // No we can update now.
            UpdatePvnTable(ref table, "sipuser-torsarix");
            ClosePvnTable(ref table);
        }

        private void CreateSipUserCommProfile(StationData station)
        {
            // create table
            var table = CreatePvnTable("sip user communication profile");
            // must be unique for each record in this table
            var recordKey = $"{station.phoneNumber}@{CLOUD_DOMAIN} |$| {commProfileName}";

            if (!String.IsNullOrEmpty(mConfigPath))
            {
                if (table.HasKey(recordKey) && mSkipNewData == true)
                {
                    ClosePvnTable(ref table);
                    return;
                }
            }
            else if (table.HasKey(recordKey))
            {
                ClosePvnTable(ref table);
                return;
            }

            // sip user login record key
            UpdatePvnRecord("login_name", $"{station.phoneNumber}@{CLOUD_DOMAIN}");

            UpdatePvnRecord("endpoint_pref_handle", $"{station.phoneNumber}@{CLOUD_DOMAIN}");
            UpdatePvnRecord("extension", station.phoneNumber);

            UpdatePvnRecord("endpoint_template", station.phoneTemplate);

            string commPassword = CreatePassword(station.phoneNumber);
            UpdatePvnRecord("endpoint_sec_code", commPassword);
            // J179CC exceeds the set type's max length, replace here
            string endpointSetType = station.stationType;
            // Only the exact, case-sensitive value "J179CC" is shortened; every other set type
            // passes through unchanged.
            if (endpointSetType == "J179CC")
            {
                endpointSetType = "J179";
            }
            UpdatePvnRecord("endpoint_set_type", endpointSetType);

            // SmgrUserCommProfile is a comma-separated list read by position: 0 primary, 1
            // secondary, 2 originating sequence (also used as emergency), 3 terminating sequence
            // (also used as emergency), 4 home location, 5 endpoint system, 6 presence and IM
            // gateway, 7 AES collector. CreateSipDialPattern also reads index 8. Fewer fields
            // throw IndexOutOfRangeException. Spaces after commas are kept because nothing trims
            // them.
            string[] PriSecOrgAppseqTermAppSeqLocEndSysTraBalNoReRew = m_TorsarixAgency.SmgrUserCommProfile.Split(',');
            UpdatePvnRecord("Pri SMGR", PriSecOrgAppseqTermAppSeqLocEndSysTraBalNoReRew[0]);
            UpdatePvnRecord("Sec SMGR", PriSecOrgAppseqTermAppSeqLocEndSysTraBalNoReRew[1]);
            UpdatePvnRecord("Orig App Seq", PriSecOrgAppseqTermAppSeqLocEndSysTraBalNoReRew[2]);
            UpdatePvnRecord("Emer Orig App Seq", PriSecOrgAppseqTermAppSeqLocEndSysTraBalNoReRew[2]);
            UpdatePvnRecord("Term App Seq", PriSecOrgAppseqTermAppSeqLocEndSysTraBalNoReRew[3]);
            UpdatePvnRecord("Emer Term App Seq", PriSecOrgAppseqTermAppSeqLocEndSysTraBalNoReRew[3]);
            UpdatePvnRecord("Home Location", PriSecOrgAppseqTermAppSeqLocEndSysTraBalNoReRew[4]);
            UpdatePvnRecord("endpoint_system", PriSecOrgAppseqTermAppSeqLocEndSysTraBalNoReRew[5]);
            UpdatePvnRecord("Presence System", PriSecOrgAppseqTermAppSeqLocEndSysTraBalNoReRew[6]);

            UpdatePvnRecord("IM Gateway SIP Entity", PriSecOrgAppseqTermAppSeqLocEndSysTraBalNoReRew[6]);

            UpdatePvnRecord("Publish Presence with AES Collector", PriSecOrgAppseqTermAppSeqLocEndSysTraBalNoReRew[7]);

            UpdatePvnRecord("endpoint_port", TORSARIX_CLOUD_EP_PORT);
            UpdatePvnRecord("endpoint_vm", TORSARIX_CLOUD_VM);
            UpdatePvnRecord("endpoint_sip_trk", TORSARIX_CLOUD_SIP_TRK);

            UpdatePvnRecord("name", commProfileName);
            UpdatePvnRecord("default", "y");
            UpdatePvnRecord("max_devices", "3");
            UpdatePvnRecord("Block New Registration", "n");
            UpdatePvnRecord("Call History", "n");

            UpdatePvnRecord("profile_type", "Endpoint");

            UpdatePvnRecord("existing_endpoint", "n");
            UpdatePvnRecord("endpoint_del_endpoint", "y");

            UpdatePvnRecord("generated", "n");

            // No we can update now.
            UpdatePvnTable(ref table, "sipusercommpro-torsarix");
            ClosePvnTable(ref table);
        }

        private void CreateSipUserCommProfileAddr(StationData station)
        {
            // create table
            var table = CreatePvnTable("sip user communication profile address");
            // The lowercased name is used only for the "Other Email" exclusion check below.
            var StationName = station.name.ToLower();

            // must be unique for each record in this table
            // add a record for each SIP User Communication Profile address
            foreach (var sippAddrType in m_lSipUserCommProAddrType)
            {
                string numAddr;
                var emailName = "";
                var emailDomain = "";

                if (sippAddrType == "Galdevia E.164" )
                {
                    // The E.164 address is made only for 10-character numbers: "3125550123"
                    // becomes "+13125550123". Other lengths skip this type with continue, and the
                    // remaining types are still processed.
                    if (station.phoneNumber.Length != 10)
                        continue;

                    numAddr = $"+1{station.phoneNumber}";
                }
                else
                {
                    numAddr = station.phoneNumber;
                }

                if (sippAddrType == "Other Email" && !String.IsNullOrEmpty(station.email))
                {
                    MailAddress mailAddr = new MailAddress(station.email);
                    emailName = mailAddr.User;
                    emailDomain = mailAddr.Host;
                }

                // numAddr is the plain phone number for every type except E.164, so the "Other
                // Email" key holds the phone number, not the email.
                var recordKey = $"{station.phoneNumber}@{CLOUD_DOMAIN} |$| {numAddr} |$| {commProfileName} |$| tenant.cloud.example |$| {sippAddrType}";

                if (!String.IsNullOrEmpty(mConfigPath))
                {
                    if (table.HasKey(recordKey) && mSkipNewData == true)
                    {
                        ClosePvnTable(ref table);
                        // This return leaves the whole method, so any address types later in
                        // m_lSipUserCommProAddrType are skipped for this station.
                        return;
                    }
                }
                else if (table.HasKey(recordKey))
                {
                    ClosePvnTable(ref table);
                    return;
                }

                // The first three cases differ only in the domain. Presence/IM uses
                // PRESENCE_CLOUD_DOMAIN, while E.164 and SIP use CLOUD_DOMAIN.
                switch (sippAddrType)
                {
                    case "Galdevia E.164":
                        UpdatePvnRecord("login_name", $"{station.phoneNumber}@{CLOUD_DOMAIN}");

                        UpdatePvnRecord("addr_handle", numAddr);
                        UpdatePvnRecord("addr_type", sippAddrType);
                        UpdatePvnRecord("domain", CLOUD_DOMAIN);

                        UpdatePvnRecord("name", "Primary");
                        UpdatePvnRecord("generated", "n");
                        UpdatePvnTable(ref table, "sipusercommproaddr-torsarix");
                        break;
                    case "Galdevia SIP":
                        UpdatePvnRecord("login_name", $"{station.phoneNumber}@{CLOUD_DOMAIN}");

                        UpdatePvnRecord("addr_handle", numAddr);
                        UpdatePvnRecord("addr_type", sippAddrType);
                        UpdatePvnRecord("domain", CLOUD_DOMAIN);

                        UpdatePvnRecord("name", "Primary");
                        UpdatePvnRecord("generated", "n");
                        UpdatePvnTable(ref table, "sipusercommproaddr-torsarix");
                        break;
                    case "Galdevia Presence/IM":
                        UpdatePvnRecord("login_name", $"{station.phoneNumber}@{CLOUD_DOMAIN}");

                        UpdatePvnRecord("addr_handle", numAddr);
                        UpdatePvnRecord("addr_type", sippAddrType);
                        UpdatePvnRecord("domain", PRESENCE_CLOUD_DOMAIN);

                        UpdatePvnRecord("name", "Primary");
                        UpdatePvnRecord("generated", "n");
                        UpdatePvnTable(ref table, "sipusercommproaddr-torsarix");
                        break;
                    case "Other Email":
                        // Stations whose lowercased name contains "office vm" or "911 callback"
                        // get no email address record.
                        if (!(StationName.Contains("office vm") || StationName.Contains("911 callback")))
                        {
                            UpdatePvnRecord("login_name", $"{station.phoneNumber}@{CLOUD_DOMAIN}");

                            UpdatePvnRecord("addr_handle", emailName);
                            UpdatePvnRecord("addr_type", sippAddrType);
                            UpdatePvnRecord("domain", emailDomain);

                            UpdatePvnRecord("name", "Primary");
                            UpdatePvnRecord("generated", "n");
                            UpdatePvnTable(ref table, "sipusercommproaddr-torsarix");
                        }
                        break;
                    default:
                        break;
                }
            }
            ClosePvnTable(ref table);
        }

        private void CreateSipUserButtons(StationData station)
        {
            string sButtonlabel = "";
            var recordKey = $"{station.phoneNumber}@{CLOUD_DOMAIN}";
            List<Dictionary<string, string>> lButtons = new List<Dictionary<string, string>>();

            // SetButtons fills lButtons from the station's template. Through BtnDataPos it may
            // also record a (login, 2) entry for each "sip-sobsrv" button.
            SetButtons(station.phoneTemplate, lButtons, recordKey);

            // When the template is unmatched or has no buttons, the table is never opened.
            if (lButtons.Count > 0)
            {
                // create table
                var table = CreatePvnTable("sip user buttons");
                // must be unique for each record in this table

                foreach (Dictionary<string, string> BtnDictionary in lButtons)
                {                    
                    foreach (KeyValuePair<string, string> Entry in BtnDictionary)
                    {
                        // SetButtons always adds a "button" entry first, so each dictionary sets
                        // its own label here. Example key: "3125550123@domain |$| Primary |$| F1".
                        if (Entry.Key == "button")
                        {
                            sButtonlabel = Entry.Value;
                            break;
                        }
                    }

                    var fullRecordKey = $"{recordKey} |$| {commProfileName} |$| {sButtonlabel}";

                    if (!String.IsNullOrEmpty(mConfigPath))
                    {
                        if (table.HasKey(fullRecordKey) && mSkipNewData == true)
                        {
                            ClosePvnTable(ref table);
                            // A duplicate key stops all remaining buttons for this station, not
                            // just the current one.
                            return;
                        }
                    }
                    else if (table.HasKey(fullRecordKey))
                    {
                        ClosePvnTable(ref table);
                        return;
                    }

                    // The button dictionary becomes the current record, so the fields SetButtons
                    // built are in place before the common fields below are added.
                    m_dTableRecord = BtnDictionary;

                    UpdatePvnRecord("login_name", recordKey);
                    UpdatePvnRecord("name", "Primary");

                    UpdatePvnRecord("generated", "n");

                    // No we can update now.
                    UpdatePvnTable(ref table, "sipuserbtns-torsarix");
                }
                ClosePvnTable(ref table);                
            }
        }

        private void CreateSipUserBLAButtons(BLA bla)
        {
            int featureNum = 1;
            string  recordKey = "";
            int newFeatureNum = 0;
            var lBlaExtensions = new List<string> { };

            // A non-empty ext1 selects all ten fixed fields, even when an extensions list is also
            // present; empty ones are skipped in the loop. Otherwise the extensions list is used,
            // and with neither there is nothing to do.
            if (!String.IsNullOrEmpty(bla.ext1))
            {
                lBlaExtensions.Add(bla.ext1);
                lBlaExtensions.Add(bla.ext2);
                lBlaExtensions.Add(bla.ext3);
                lBlaExtensions.Add(bla.ext4);
                lBlaExtensions.Add(bla.ext5);
                lBlaExtensions.Add(bla.ext6);
                lBlaExtensions.Add(bla.ext7);
                lBlaExtensions.Add(bla.ext8);
                lBlaExtensions.Add(bla.ext9);
                lBlaExtensions.Add(bla.ext10);
            }
            else if (bla.extensions != null)
            {
                foreach (string extension in bla.extensions)
                {
                    lBlaExtensions.Add(extension);
                }
            } else
            {
                return;  // ABORT: No extensions found in in object!
            }

            // go through each extension, override button config for each extension in list
            foreach (string extension in lBlaExtensions)
            {
                if (!String.IsNullOrEmpty(extension))
                { 
                    recordKey = $"{extension}@{CLOUD_DOMAIN}";
                    if (m_loginEntryCount.Count > 0)
                    {
                        if (!m_loginEntryCount.Any(m => m.Item1 == recordKey))
                        {
                            UpdateValueInBLATuple(recordKey, featureNum);
                        }
                    }
                    List<Dictionary<string, string>> lBlaButtons = new List<Dictionary<string, string>>();
                    // Trace for a new login: GetFeatureValue gives 1, SetBLAButtons writes F1 and
                    // F2 and returns 3, and 3 is stored. The next group for the same extension
                    // writes F3 and F4 and stores 5.
                    newFeatureNum = GetFeatureValue(recordKey);
                    newFeatureNum = SetBLAButtons(bla.cagStation, lBlaButtons, newFeatureNum, recordKey);

                    UpdateValueInBLATuple(recordKey, newFeatureNum);

                    if (lBlaButtons.Count > 0)
                    {
                        // create object for sip user com profile
                        var table = CreatePvnTable("sip user buttons");

                        foreach (Dictionary<string, string> BtnDictionary in lBlaButtons)
                        {
                            m_dTableRecord = BtnDictionary;

                            UpdatePvnRecord("login_name", recordKey);
                            UpdatePvnRecord("name", "Primary");

                            UpdatePvnRecord("generated", "n");

                            // Update record values
                            UpdatePvnTable(ref table, "sipuserbtns-torsarix");
                        }
                        ClosePvnTable(ref table);
                    }
                }
            }
        }

        private void CreateSipUserAssocContacts(StationData station)
        {
            List<string> lContacts = new List<string>();
            // These five contacts are added for every station; each "name, number" string becomes
            // both the member value and part of the key.
            lContacts.Add("800Torsarix, 8005550100");
            lContacts.Add("Agency Support, 8005550101");
            lContacts.Add("Claims 54Storm, 8005550102");
            lContacts.Add("Drivewise, 8005550103");
            lContacts.Add("ISS Program Help, 8005550104");

            // create object for sip user associated contacts
            foreach (var contact in lContacts)
            {
                // Opening and closing the table per contact keeps the HasKey check and the write
                // on the same instance for each contact.
                var table = CreatePvnTable("sip user associated contacts");

                // must be unique for each record in this table
                var recordKey = $"{station.phoneNumber}@{CLOUD_DOMAIN} |$| {contact}";

                if (!String.IsNullOrEmpty(mConfigPath))
                {
                    if (table.HasKey(recordKey) && mSkipNewData == true)
                    {
                        ClosePvnTable(ref table);
                        // Returning here skips the contacts after the duplicate for this station.
                        return;
                    }
                }
                else if (table.HasKey(recordKey))
                {
                    ClosePvnTable(ref table);
                    return;
                }

                UpdatePvnRecord("login_name", $"{station.phoneNumber}@{CLOUD_DOMAIN}");

                UpdatePvnRecord("member", contact);
                UpdatePvnRecord("scope", "Contact");
                UpdatePvnRecord("buddy", "n");
                UpdatePvnRecord("speed_dial", "n");

                UpdatePvnRecord("generated", "n");

                // No we can update now.
                UpdatePvnTable(ref table, "sipuseracontacts-torsarix");
                ClosePvnTable(ref table);
            }
        }

        private void CreateSipUserAddress(StationData station)
        {
            // create table
            var table = CreatePvnTable("sip user address");
            // must be unique for each record in this table
            var recordKey = $"{station.phoneNumber}@{CLOUD_DOMAIN} |$| {station.name}";
            if (!String.IsNullOrEmpty(mConfigPath))
            {
                if (table.HasKey(recordKey) && mSkipNewData == true)
                {
                    ClosePvnTable(ref table);
                    return;
                }
            }
            else if (table.HasKey(recordKey))
            {
                ClosePvnTable(ref table);
                return;
            }

            // sip user login record key
            UpdatePvnRecord("login_name", $"{station.phoneNumber}@{CLOUD_DOMAIN}");
            UpdatePvnRecord("name", station.name);
            UpdatePvnRecord("room", station.roomNumber);
            UpdatePvnRecord("type", "Office");

            UpdatePvnRecord("generated", "n");

            // No we can update now.
            UpdatePvnTable(ref table, "sipuseraddress-torsarix");
            ClosePvnTable(ref table);            
        }

        private void CreateSipUserStation(StationData station)
        {
            // create table
            var table = CreatePvnTable("sip user station");
            // must be unique for each record in this table

            var recordKey = $"{station.phoneNumber}@{CLOUD_DOMAIN} |$| {commProfileName}";
            if (!String.IsNullOrEmpty(mConfigPath))
            {
                if (table.HasKey(recordKey) && mSkipNewData == true)
                {
                    ClosePvnTable(ref table);
                    return;
                }
            }
            else if (table.HasKey(recordKey))
            {
                ClosePvnTable(ref table);
                return;
            }

            // sip user login record key
            UpdatePvnRecord("login_name", $"{station.phoneNumber}@{CLOUD_DOMAIN}");

            string commPassword = CreatePassword(station.phoneNumber);
            UpdatePvnRecord("Security Code", commPassword);

            UpdatePvnRecord("COR", station.cor);

            UpdatePvnRecord("COS", station.cos);

            UpdatePvnRecord("Emer_Loc_Ext", station.emergencyLocationExtension);

            UpdatePvnRecord("Msg_Lamp_Ext", station.phoneNumber);
            UpdatePvnRecord("Type of 3PCC Enabled", "Galdevia");

            UpdatePvnRecord("Coverage Path 1", station.coveragePath);

            // A "y" from GetBooleanValueAsYesNo maps to "enabled"; any other result gives
            // "disabled".
            string EC500State = GetBooleanValueAsYesNo(station.ec500) == "y" ? "enabled" : "disabled";
            UpdatePvnRecord("EC500 State", EC500State);

            var template = station.phoneTemplate.ToLower();
            // The template is compared lowercased. "j179_ba_so", "j179_ba" and "j179_iaa" turn
            // bridged alerting on. Only the first two also set Expansion Module; every other
            // template leaves that field unset.
            if (template == "j179_ba_so" || template == "j179_ba" || template == "j179_iaa")
            {
                UpdatePvnRecord("Bridged Call Alerting", "y");
            }
            else
            {
                UpdatePvnRecord("Bridged Call Alerting", "n");
            }

            if (template == "j179_ba_so" || template == "j179_ba")
            {
                UpdatePvnRecord("Expansion Module", "y");
            }

            UpdatePvnRecord("IP SoftPhone", GetBooleanValueAsYesNo(station.enableIpSoftphone));

            UpdatePvnRecord("room", station.roomNumber);
            UpdatePvnRecord("building", station.building);
            UpdatePvnRecord("floor", station.floor);
            UpdatePvnRecord("jack", station.jack);
            UpdatePvnRecord("cable", station.cable);

            UpdatePvnRecord("name", commProfileName);

            UpdatePvnRecord("generated", "n");

            // No we can update now.
            UpdatePvnTable(ref table, "sipuserstation-torsarix");
            ClosePvnTable(ref table);
        }

        private void CreateSipDialPattern()
        {
            // Without dial patterns no table is opened. With patterns, SmgrUserCommProfile must
            // have at least nine fields because index 8 supplies the SIP domain.
            if (m_TorsarixAgency.SMDialPattern == null)
                return;

            // create table
            var table = CreatePvnTable("sip dial pattern");

            string[] PriSecOrgAppseqTermAppSeqLocEndSysTraBalNoReRew = m_TorsarixAgency.SmgrUserCommProfile.Split(',');

            foreach (var dp in m_TorsarixAgency.SMDialPattern)
            {
                // must be unique for each record in this table
                var recordKey = $"{dp.Pattern} {PriSecOrgAppseqTermAppSeqLocEndSysTraBalNoReRew[8]} {dp.min} {dp.max}";
                if (!String.IsNullOrEmpty(mConfigPath))
                {
                    if (table.HasKey(recordKey) && mSkipNewData == true)
                    {
                        ClosePvnTable(ref table);
                        // A duplicate key stops all the remaining dial patterns, not just the
                        // current one.
                        return;
                    }
                }
                else if (table.HasKey(recordKey))
                {
                    ClosePvnTable(ref table);
                    return;
                }

                UpdatePvnRecord("Pattern", dp.Pattern);
                UpdatePvnRecord("Min", dp.min);
                UpdatePvnRecord("Max", dp.max);
                UpdatePvnRecord("SIP Domain", PriSecOrgAppseqTermAppSeqLocEndSysTraBalNoReRew[8]);
                UpdatePvnRecord("Emergency Call", "n");
                UpdatePvnRecord("Notes", dp.notes);
                UpdatePvnRecord("Originating Location 1", "-ALL-");
                UpdatePvnRecord("Routing Policy Name 1", dp.routingPolicy);

                UpdatePvnRecord("generated", "n");

                // No we can update now.
                UpdatePvnTable(ref table, "sipdialpattern-torsarix");
            }
            ClosePvnTable(ref table);
        }

        /// <summary>
        /// Template names match exactly and case-sensitively. If several templates share the name,
        /// buttons from all of them are appended. Each dictionary gets button, feature, an optional
        /// data field from BtnDataPos, favorite and label.
        /// </summary>
        private void SetButtons(string sPhoneTemplate, List<Dictionary<string, string>> lButtons, string sLoginName)
        { 
            foreach (var template in m_TorsarixAgency.PhoneTemplates)
            {
                if (sPhoneTemplate == template.name)
                {
                    foreach (var button in template.Buttons)
                    {
                        //  add records if the system tag is available
                        Dictionary<string, string> dButtons = new Dictionary<string, string>();

                        dButtons.Add("button", button.button);
                        dButtons.Add("feature", button.feature);
                        BtnDataPos(button, dButtons, sLoginName);

                        dButtons.Add("favorite", GetBooleanValueAsYesNo(button.favorite));
                        dButtons.Add("label", button.label);

                        lButtons.Add(dButtons);
                    }
                }
            }
        }

        /// <summary>
        /// Always makes two bridged-appearance buttons pointing at cagStation, starting from
        /// featureVal. It returns the next free number, which the caller stores for the login.
        /// </summary>
        private int SetBLAButtons(string cagStation, List<Dictionary<string, string>> lButtons, int featureVal, string sLoginName)
        {
            string sBtnLabel = GetButtonLabel(cagStation);

            for (int btnNum = 0; btnNum < 2; btnNum++)
            {
                //  add records if the system tag is available
                Dictionary<string, string> dButtons = new Dictionary<string, string>();

                featureVal = SkipTwoButtons(featureVal);

                // F1 through F14 are used as function keys, and 15 and 16 are never handed out.
                // Once the number reaches 17, the button is named from the shared eFeatureVal
                // counter instead. Starting at 14 gives F14 and then E1, returning 18.
                if (featureVal >= 17)
                {
                    dButtons.Add("button", "E" + eFeatureVal.ToString());
                    eFeatureVal++;
                }
                else
                {
                    dButtons.Add("button", "F" + featureVal.ToString());
                }

                dButtons.Add("feature", "brdg-appr");
                dButtons.Add("data1", "a");
                dButtons.Add("data2", cagStation);

                dButtons.Add("favorite", "n");
                dButtons.Add("label", sBtnLabel);

                lButtons.Add(dButtons);
                featureVal++;
            }
            return featureVal;
        }

        /// <summary>
        /// Maps 15 or 16 to 17 and leaves every other value unchanged: 14 stays 14, 16 becomes 17.
        /// </summary>
        private static int SkipTwoButtons(int featureVal)
        {
            if ((featureVal == 15) || (featureVal == 16))
            {
                featureVal = 17;
            }
            return featureVal;
        }

        /// <summary>
        /// Returns the name of the first CAG station with an exactly equal extension, or an empty
        /// label when none matches.
        /// </summary>
        private string GetButtonLabel(string cagStation)
        {
            string sBtnLabel = "";
            foreach (CAGstation cagInfo in m_TorsarixAgency.CAGStation)
            {
                if (cagStation == cagInfo.stationExtension)
                {
                    sBtnLabel = cagInfo.stationName;
                    break;
                }
            }
            return sBtnLabel;
        }

        /// <summary>
        /// m_dButtonDataPos maps a feature to the data field that carries its value, and only the
        /// first matching key adds a field. "aut-msg-wt" stores the office voicemail. "sip-sobsrv"
        /// stores listen_only there plus coach in "data3", and appends (login, 2), so later BLA
        /// buttons for that login start at F2. Other features store their digits. A feature not in
        /// the map adds no data field.
        /// </summary>
        private void BtnDataPos(Buttons button, Dictionary<string, string> dButtons, string sLoginName)
        {
            foreach (var kvp in m_dButtonDataPos)
            {
                if (button.feature == kvp.Key)
                {
                    if (button.feature == "aut-msg-wt")
                    {
                        dButtons.Add(kvp.Value, m_sOfficeVoiceMail);
                        return;
                    }
                    else if (button.feature == "sip-sobsrv")
                    {
                        dButtons.Add(kvp.Value, button.listen_only);
                        dButtons.Add("data3", button.coach);
                        AddValuesInBLATuple(sLoginName, 2);
                        return;
                    }
                    else
                    {
                        dButtons.Add(kvp.Value, button.digits);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Removes only the first entry for the login, if any, then appends the new pair. The
        /// login's value is replaced and its entry moves to the end of the list.
        /// </summary>
        private void UpdateValueInBLATuple(string sLoginName, int featureNum)
        {
            bool isMatched = false;
            int rowNdx = -1;
            for (int duplicateNdx = 0; duplicateNdx < m_loginEntryCount.Count; duplicateNdx++)
            {
                if (m_loginEntryCount[duplicateNdx].Item1 == sLoginName)
                {   // is duplicate
                    isMatched = true;
                    rowNdx = duplicateNdx;
                    break;
                }
            }
            if (isMatched)           // matched found, delete existing entry record and add updated values
            {
                m_loginEntryCount.Remove(m_loginEntryCount[rowNdx]);
                AddValuesInBLATuple(sLoginName, featureNum);
            }
            else            // add new feature value for login ID
            {
                AddValuesInBLATuple(sLoginName, featureNum);
            }
        }

        private void AddValuesInBLATuple(string sLoginName, int featureNum)
        {
            m_loginEntryCount.Add(new Tuple<string, int>(sLoginName, featureNum));
        }

        /// <summary>
        /// Unknown logins start at 1. A known login's stored value passes through SkipTwoButtons,
        /// so a stored 15 comes back as 17.
        /// </summary>
        private int GetFeatureValue(string sLoginName)
        {
            int featureNum = 1;
            for (int duplicateNdx = 0; duplicateNdx < m_loginEntryCount.Count; duplicateNdx++)
            {
                if (m_loginEntryCount[duplicateNdx].Item1 == sLoginName)
                {   // is duplicate
                    featureNum = m_loginEntryCount[duplicateNdx].Item2;
                    featureNum = SkipTwoButtons(featureNum);
                    break;
                }
            }
            return featureNum;
        }
    }
}
