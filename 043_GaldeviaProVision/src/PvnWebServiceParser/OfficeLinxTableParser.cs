/*
 * Builds voicemail-suite import tables from agency station data: user, user address, message
 * option and department rows. CreateTables walks every station flagged for voicemail and calls the
 * user, address, message-option and department builders in that order. Each builder opens a table
 * with CreatePvnTable, sets fields with UpdatePvnRecord, commits them with UpdatePvnTable under a
 * fixed tag, and closes the table with ClosePvnTable. The group name is shared state: the user
 * builder loads it once, and the department builder overwrites it for each station that has group
 * data, so later user rows take the most recently seen group.
 */
using System;
using Galdevia.ProVision.JsonSiteData;
using Galdevia.ProVision.Importer;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Galdevia.ProVision.PvnWebServiceParser;

//Office Linx


namespace Galdevia.ProVision.PvnWebServiceParser
{
    internal class OfficeLinxTableParser : TableParser
    {
        /// <summary>
        /// When a config path was given, a user whose key already exists in the table is skipped
        /// only if this flag is true.
        /// </summary>
        bool mSkipNewData;
        /// <summary>
        /// Kept separately from the base class because the user builder branches on whether it is
        /// empty.
        /// </summary>
        string mConfigPath;
        /// <summary>
        /// Department name for user rows. It is first loaded from the first station with group data
        /// and later overwritten by CreateOffLnxDepartment, so its value depends on which stations
        /// have been processed.
        /// </summary>
        string groupName;
        /// <summary>
        /// Set after the first lookup so the scan over all stations for a group name runs only once
        /// per parser instance.
        /// </summary>
        bool groupLoaded;

        /// <summary>
        /// The config path goes both to the base class and to mConfigPath. skipNewData defaults to
        /// false, so existing users are rewritten unless the caller asks otherwise.
        /// </summary>
        public OfficeLinxTableParser(TorsaRixData agency, JsontoPvnParser.AuraDevice device, string RulesXmlLoc,string ResultsLoc, BackgroundWorker bgWkr, string configPath = "", bool skipNewData=false)
            : base(agency, device,  RulesXmlLoc, ResultsLoc, bgWkr, configPath)
        {
            mConfigPath = configPath;
            mSkipNewData = skipNewData;
        }


        //This instantiates all of the Tables for the OfficeLinx (aka Galdevia Messaging Suite or AVM)
        public override void CreateTables()
        {
            // With no station list, no tables are built and UpdateBackgroundWorker is not called.
            if (m_TorsarixAgency.stationData == null) { return; }
            foreach (StationData station in m_TorsarixAgency.stationData)
            {//  Foreach station
                // Stations without the voicemail flag produce no rows in any of the four tables.
                if (station.vm == true)
                {
                    CreateOffLnxUser(station);
                    CreateOffLnxAddress(station);
                    CreateOffLnxMsgOptions(station);
                    CreateOffLnxDepartment(station);
                }
            }
            // Called once after all stations, with the device value cast to an int.
            UpdateBackgroundWorker((int)m_device);
        }


        private void CreateOffLnxUser(StationData station)
        {
            // The phone number is the user key, the mailbox number and the user name.
            PvnTable table = CreatePvnTable("avm user");

            string sUserName = station.phoneNumber;
            if (!string.IsNullOrEmpty(mConfigPath))
            {
                // With a config path, an existing key stops the method only when mSkipNewData is
                // set; otherwise the user row is written again.
                if (table.HasKey(sUserName) && mSkipNewData) { ClosePvnTable( ref table); return; }
            }
            else
            {
                // Without a config path, a user already in the table is never written a second
                // time.
                if(table.HasKey(sUserName)) { ClosePvnTable( ref table); return; }
            }

            UpdatePvnRecord("mailbox_number", station.phoneNumber);
            UpdatePvnRecord("user_name", sUserName);   
            UpdatePvnRecord("desktop_capability", "Advanced");

            string[] FirstLastName;
            string lastName = "";
            string firstName = "";
            string stationName = station.name;

            // Splits "Last,First" names. "Doe,John" gives last "Doe" and first "John". "Doe, John"
            // keeps the leading space in " John". "Doe,John,Jr" drops everything after the second
            // part. A name that starts with a comma, or has none, goes whole into last_name.
            if (stationName.Contains(",") & !stationName.StartsWith(","))
            {
                FirstLastName = stationName.Split(',');
                lastName = FirstLastName[0];
                firstName = FirstLastName[1];
            }
            else
            {
                lastName = stationName;
            }

            UpdatePvnRecord("last_name", lastName);
            UpdatePvnRecord("first_name", firstName);
            // The scan covers every station, not just voicemail ones, and stops at the first one
            // that has group data.
            if (!groupLoaded)
            {
                foreach(StationData station1 in m_TorsarixAgency.stationData)
                {
                    if (station1.mimetoData != null) { groupName = station1.mimetoData.groupName; break; }
                }
                groupLoaded = true;
            }
            // When no station has group data, the department field is written as an empty string,
            // not left unset.
            if(groupName !=null)
            {
                UpdatePvnRecord("department", groupName);
            }
            else
            {
                UpdatePvnRecord("department", "");


            }

            


            // The remaining fields are the same fixed values for every user.
            UpdatePvnRecord("customer_id", "1");
            UpdatePvnRecord("feature_group", "Default Users");
            UpdatePvnRecord("voice_menu", "y");
            UpdatePvnRecord("voice_menu_opt", "Mbx");
            UpdatePvnRecord("forced_tutorial", "Off");
            UpdatePvnRecord("date_format", "YYYYMMDD");
            UpdatePvnRecord("generated", "n");
            UpdatePvnTable(ref table, "offlnx-torsarix");

            ClosePvnTable( ref table);
        }

        private void CreateOffLnxAddress(StationData station)
        {
            string sUserName = station.phoneNumber;
            string email = station.email;
            string domain = "";
            // Name and building are uppercased so the checks against "OFFICE VM" and "MSA" below
            // ignore case.
            string name = station.name.ToUpper();
            string building = station.building.ToUpper();
            if (!string.IsNullOrEmpty(email)) 
            {
                string[] tokens = email.Split('@');
                if (tokens.Length == 2)
                {
                    domain = tokens[1];
                } 
                else
                {
                    domain = CLOUD_DOMAIN;
                }
            }
            // The domain is worked out first, but with no voicemail list no address rows are
            // written.
            if (m_TorsarixAgency.voicemail == null)
            {
                return;
            }
            // Decides which branch runs. If any voicemail box equals this station's number, only
            // the matching entries write rows. Otherwise every voicemail entry goes through the
            // unmatched branch.
            bool matched = m_TorsarixAgency.voicemail.Any(v => sUserName == v.officeVoicemailBox);
            bool defaultWritten = false;
                foreach (VoiceMail voicemail in m_TorsarixAgency.voicemail)
                {
                    if (sUserName == voicemail.officeVoicemailBox)
                    {
                        
                    // A new address table is opened for each matching voicemail entry and closed
                    // at the end of that entry.
                    PvnTable table = CreatePvnTable("avm user address");
                    
                   
                    
                    // Stations named as office voicemail get a default Email row and a default
                    // extension row. Other stations get one non-default extension row for the box.
                    if (name.Contains("OFFICE VM"))
                    {
                        UpdatePvnRecord("user_name", sUserName);
                        UpdatePvnRecord("address", email);
                        UpdatePvnRecord("type", "Email");
                        UpdatePvnRecord("set_as_default", "y");
                        UpdatePvnRecord("trusted", "n");
                        UpdatePvnRecord("msg_light_assignment", "n");
                        UpdatePvnRecord("generated", "n");
                        UpdatePvnTable(ref table, "offlnxaddress-torsarix");

                        UpdatePvnRecord("user_name", sUserName);
                        UpdatePvnRecord("address", voicemail.officeVoicemailBox);
                        UpdatePvnRecord("type", "Internal Extension");
                        UpdatePvnRecord("set_as_default", "y");
                        UpdatePvnRecord("trusted", "n");
                        UpdatePvnRecord("msg_light_assignment", "n");
                        UpdatePvnRecord("generated", "n");
                        UpdatePvnTable(ref table, "offlnxaddress-torsarix");
                    }
                    else
                    {
                        UpdatePvnRecord("user_name", sUserName);
                        UpdatePvnRecord("address", voicemail.officeVoicemailBox);
                        UpdatePvnRecord("type", "Internal Extension");
                        UpdatePvnRecord("set_as_default", "n");
                        UpdatePvnRecord("trusted", "n");
                        UpdatePvnRecord("msg_light_assignment", "n");
                        UpdatePvnRecord("generated", "n");
                        UpdatePvnTable(ref table, "offlnxaddress-torsarix");
                    }
                    // The Reply-To and VPIM rows are built from box@domain in both cases.
                    UpdatePvnRecord("user_name", sUserName);
                    UpdatePvnRecord("address", (voicemail.officeVoicemailBox + "@" + domain));
                    UpdatePvnRecord("type", "Reply-To");
                    UpdatePvnRecord("set_as_default", "y");
                    UpdatePvnRecord("trusted", "n");
                    UpdatePvnRecord("msg_light_assignment", "n");
                    UpdatePvnRecord("generated", "n");
                    UpdatePvnTable(ref table, "offlnxaddress-torsarix");

                    UpdatePvnRecord("user_name", sUserName);
                    UpdatePvnRecord("address", (voicemail.officeVoicemailBox + "@" + domain));
                    UpdatePvnRecord("type", "VPIM");
                    UpdatePvnRecord("set_as_default", "y");
                    UpdatePvnRecord("trusted", "n");
                    UpdatePvnRecord("msg_light_assignment", "n");
                    UpdatePvnRecord("generated", "n");
                    UpdatePvnTable(ref table, "offlnxaddress-torsarix");
                    
                    // Ingress rows are added to the same open table, which is then closed by this
                    // caller.
                    table = IngressVdnStation(sUserName, domain, voicemail, table);

                    ClosePvnTable(ref table);
                    }
                    else if (!matched)
                    {
                        // The table is opened and closed once per voicemail entry, even on later
                        // passes where defaultWritten skips the default rows.
                        PvnTable table = CreatePvnTable("avm user address");
                        // Makes sure the four default rows are written only once per station,
                        // whatever the number of voicemail entries. Unlike the matched branch, the
                        // extension row here is trusted and carries the message light.
                        if (!defaultWritten)
                        {
                        defaultWritten = true;
                        UpdatePvnRecord("user_name", sUserName);
                        UpdatePvnRecord("address", station.email);
                        UpdatePvnRecord("type", "Email");
                        UpdatePvnRecord("set_as_default", "y");
                        UpdatePvnRecord("trusted", "n");
                        UpdatePvnRecord("msg_light_assignment", "n");
                        UpdatePvnRecord("generated", "n");
                        UpdatePvnTable(ref table, "offlnxaddress-torsarix");

                        UpdatePvnRecord("user_name", sUserName);
                        UpdatePvnRecord("address", sUserName);
                        UpdatePvnRecord("type", "Internal Extension");
                        UpdatePvnRecord("set_as_default", "y");
                        UpdatePvnRecord("trusted", "y");
                        UpdatePvnRecord("msg_light_assignment", "y");
                        UpdatePvnRecord("generated", "n");
                        UpdatePvnTable(ref table, "offlnxaddress-torsarix");

                        UpdatePvnRecord("user_name", sUserName);
                        UpdatePvnRecord("address", (sUserName + "@" + domain));
                        UpdatePvnRecord("type", "Reply-To");
                        UpdatePvnRecord("set_as_default", "y");
                        UpdatePvnRecord("trusted", "n");
                        UpdatePvnRecord("msg_light_assignment", "n");
                        UpdatePvnRecord("generated", "n");
                        UpdatePvnTable(ref table, "offlnxaddress-torsarix");

                        UpdatePvnRecord("user_name", sUserName);
                        UpdatePvnRecord("address", (sUserName + "@" + domain));
                        UpdatePvnRecord("type", "VPIM");
                        UpdatePvnRecord("set_as_default", "y");
                        UpdatePvnRecord("trusted", "n");
                        UpdatePvnRecord("msg_light_assignment", "n");
                        UpdatePvnRecord("generated", "n");
                        UpdatePvnTable(ref table, "offlnxaddress-torsarix");
                        }

                        // For a building named MSA, the ingress VDNs and stations of each
                        // voicemail entry visited here are added to this station's addresses.
                        if (building == "MSA")
                        {
                            table = IngressVdnStation(sUserName, domain, voicemail, table);
                        }


                        ClosePvnTable(ref table);

                    }
                }
        }

        private void CreateOffLnxMsgOptions(StationData station)
        {
            // One row per voicemail station, with no existing-key check, so station.email is used
            // as the destination as given.
            PvnTable table = CreatePvnTable("avm user message options");
            UpdatePvnRecord("user_name", station.phoneNumber);
            UpdatePvnRecord("destination_type", "Email");
            UpdatePvnRecord("destination", station.email);
            UpdatePvnRecord("forward_type", "Relay");
            UpdatePvnRecord("voice_format", "MPEG-1 Audio Layer 3 (MP3)");
            UpdatePvnRecord("fax_format", "TIFF");
            UpdatePvnRecord("voice", "y");
            UpdatePvnRecord("attachment", "y");
            UpdatePvnRecord("html_content", "y");
            UpdatePvnRecord("generated", "n");
            UpdatePvnTable(ref table, "offlnxmsgopt-torsarix");
            ClosePvnTable(ref table);
        }

        

        private void CreateOffLnxDepartment(StationData station)
        {
            PvnTable table = CreatePvnTable("avm department");
            // Also overwrites the shared groupName that later user rows read. A station without
            // group data opens and closes the table without writing a row.
            if (station.mimetoData != null)
            {
                groupName = station.mimetoData.groupName;
            }
            else
            {
                ClosePvnTable(ref table);
                return;

            }
            UpdatePvnRecord("customer_id", "1");
            UpdatePvnRecord("department_name", groupName );
            UpdatePvnRecord("generated", "n");
            UpdatePvnTable(ref table, "offlnxdepartment-torsarix");
            ClosePvnTable(ref table);
        }

        /// <summary>
        /// Collects all ingress VDNs first, then all ingress stations, skipping either list when
        /// null. Duplicates are not removed. Each collected value adds two non-default rows: an
        /// Internal Extension row marked as an alternate id and a VPIM row using value@domain. The
        /// table is passed back because UpdatePvnTable takes it by ref and the caller closes the
        /// returned value.
        /// </summary>
        private PvnTable IngressVdnStation(string sUserName, string domain, VoiceMail voicemail, PvnTable ptAvmAddress)
        {
            // VDN INGRESS
            // STATION INGRESS

            List<string> lstVdnStation = new List<string>();
            if (voicemail.ingressVdns != null) {
                foreach (ingressVdn vdn in voicemail.ingressVdns)
                {
                    lstVdnStation.Add(vdn.Vdn);
                }
            }

            if (voicemail.ingressStations != null)
            {
                foreach (ingressStation stnIngress in voicemail.ingressStations)
                {
                    lstVdnStation.Add(stnIngress.Station);
                }
            }



            // Adding the INGRESS VDNs and STATIONs
            foreach (string strName in lstVdnStation)
            {
                UpdatePvnRecord("user_name", sUserName);
                UpdatePvnRecord("address", strName);
                UpdatePvnRecord("type", "Internal Extension");
                UpdatePvnRecord("set_as_default", "n");
                UpdatePvnRecord("trusted", "n");
                UpdatePvnRecord("msg_light_assignment", "n");
                UpdatePvnRecord("alternate_id", "y");
                UpdatePvnRecord("generated", "n");
                UpdatePvnTable(ref ptAvmAddress, "offlnxaddress-torsarix");

                UpdatePvnRecord("user_name", sUserName);
                UpdatePvnRecord("address", strName + "@" + domain);
                UpdatePvnRecord("type", "VPIM");
                UpdatePvnRecord("set_as_default", "n");
                UpdatePvnRecord("trusted", "n");
                UpdatePvnRecord("msg_light_assignment", "n");
                UpdatePvnRecord("generated", "n");
                UpdatePvnTable(ref ptAvmAddress, "offlnxaddress-torsarix");
            }

            return ptAvmAddress;
        }

    }//class
}
