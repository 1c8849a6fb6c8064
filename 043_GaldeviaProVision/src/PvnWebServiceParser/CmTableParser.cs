/*
 * Fills the Communication Manager tables in one agency's device folder from the parsed site data.
 * CreateTables runs nine builders in a fixed order. Each builder opens a PvnTable and walks one
 * list from the agency data. For each item it buffers field/value pairs with UpdatePvnRecord,
 * commits the row with UpdatePvnTable, and closes the table after the last item. All builders
 * share the base class's single record buffer and one skip rule driven by the config path and skip
 * flag, and a builder whose list is null returns without opening its table.
 */
using System;
using Galdevia.ProVision.JsonSiteData;
using Galdevia.ProVision.Importer;

namespace Galdevia.ProVision.PvnWebServiceParser
{
    /// <summary>
    /// Build and/or update all Communication Manager Tables for an Agency Node
    /// Reference - ProVision Running the Switch Sync process.docx pg13
    /// </summary>
    internal class CmTableParser : TableParser
    {
        /// <summary>
        /// With a config folder in use, true makes rows whose key already exists in the table be
        /// skipped and false lets them be written again; without a config folder this flag is not
        /// consulted, because existing keys are always skipped.
        /// </summary>
        private bool mSkipNewData;
        /// <summary>
        /// Empty means the project folder is used, whose CM tables the base constructor deletes
        /// before building; non-empty selects the config folder and leaves its tables in place.
        /// </summary>
        private string mConfigPath;

        /// <summary>
        /// The base constructor runs first. It builds the static storage path, points the import
        /// rules at RulesXmlLoc when that is non-empty, deletes old tables when configPath is
        /// empty, and looks up the office voicemail box used by CreateStations.
        /// </summary>
        public CmTableParser(TorsaRixData agency, JsontoPvnParser.AuraDevice device, string RulesXmlLoc, string ResultsLoc, 
                            System.ComponentModel.BackgroundWorker bgWkr, string configPath = "", bool skipNewData = false) 
                            : base(agency, device, RulesXmlLoc, ResultsLoc, bgWkr, configPath)
        {
            mConfigPath = configPath;
            mSkipNewData = skipNewData;
        }

        /// <summary>
        /// Agency Demo CM tables
        /// </summary>
        public override void CreateTables()
        {
            // CreateStations runs before CreateCAGstation, so both sets of stations are written
            // into station-detail in that order, each builder opening and closing the table
            // itself.
            CreateStations();
            CreateCmAgentLoginIds();
            CreateVDNs();
            CreateSkills();
            CreateCovAnsGroup();
            CreateCovPath();
            CreateCAGstation();
            CreateArsDigitConv();
            // Walks stationData a second time to give every station a public-unknown-numbering
            // row.
            CreatePubUnkownNumbering();

            // Switch the template after to avoid AcceptChanges().
            CopyPvnTable("model", ImportRulesAdapter.Instance.DataDir);

            // Update status bar
            TableParser.UpdateBackgroundWorker((int)m_device);
        }

        /// <summary>
        /// Create stations
        /// </summary>
        private void CreateStations()
        {
            // A null station list also makes CreatePubUnkownNumbering return, since it checks the
            // same list.
            if (m_TorsarixAgency.stationData == null)
                return;

            // Opens station-detail under the storage path the base constructor stored in the
            // static m_sStoragePath for this device.
            PvnTable table = CreatePvnTable("station-detail");
            foreach (Galdevia.ProVision.JsonSiteData.StationData item in m_TorsarixAgency.stationData)
            {
                // Skip rule shared by every builder: with a config folder, an existing key is
                // skipped only when mSkipNewData is true; without one, an existing key is always
                // skipped. For example, with a config folder and mSkipNewData false, a station
                // whose extension is already in the table is still passed to SetRecord.
                if (!string.IsNullOrEmpty(mConfigPath))
                {
                    // Update only new records in the Config folder.
                    if (table.HasKey(item.phoneNumber) && mSkipNewData)
                        continue;
                }
                else if (table.HasKey (item.phoneNumber))
                    continue;


                // UpdatePvnRecord trims the value and adds it to the shared buffer, leaving out
                // fields whose value is null or empty; it uses Dictionary.Add, so naming one field
                // twice before the row is committed throws ArgumentException.
                UpdatePvnRecord("Extension", item.phoneNumber);
                UpdatePvnRecord("Type", item.phoneTemplate);
                UpdatePvnRecord("Name", item.name);
                UpdatePvnRecord("Emerg Location Ext", item.emergencyLocationExtension);
                // The message lamp extension is the station's own number.
                UpdatePvnRecord("Msg Lamp Ext", item.phoneNumber);
                UpdatePvnRecord("COS", item.cos);
                UpdatePvnRecord("COR", item.cor);
                UpdatePvnRecord("Cov Path 1", item.coveragePath);
                UpdatePvnRecord("Room", item.roomNumber);
                UpdatePvnRecord("Building", item.building);
                UpdatePvnRecord("Floor", item.floor);
                UpdatePvnRecord("Jack", item.jack);
                UpdatePvnRecord("Cable", item.cable);
                // Boolean fields become "y" or "n" through GetBooleanValueAsYesNo.
                UpdatePvnRecord("IP SoftPhone", GetBooleanValueAsYesNo(item.enableIpSoftphone));
                // EC500 takes "enabled" or "disabled" rather than y/n; only a value equal to true
                // gives "enabled".
                string val = (item.ec500 == true) ? "enabled" : "disabled";
                UpdatePvnRecord("EC500", val);
                // Office voicemail box taken by the base class from the first voicemail entry
                // whose name contains OFFICE in any letter case; when none matches it is empty and
                // this field is left out of the row.
                UpdatePvnRecord("Param 1", m_sOfficeVoiceMail);
                // Video is set to "n" for every station this builder writes.
                UpdatePvnRecord("IP Video", "n");

                // Flag all new records as generated for the verification table.
                UpdatePvnRecord("generated", "y");

                // Evoke this table's SetRecord function
                UpdatePvnTable(ref table, "station-detail");
            }
            ClosePvnTable(ref table);
        }

        /// <summary>
        /// Create Agent Login IDs
        /// </summary>
        private void CreateCmAgentLoginIds()
        {
            // Skip empty list
            if (m_TorsarixAgency.agentIds == null)
                return;

            // Agent rows are keyed by loginId; they are committed with the rules name
            // agent_loginid, which differs from the table name agent-loginID.
            PvnTable table = CreatePvnTable("agent-loginID");
            foreach (Galdevia.ProVision.JsonSiteData.AgentIds item in m_TorsarixAgency.agentIds)
            {
                if (!string.IsNullOrEmpty(mConfigPath))
                {
                    // Update only new records in the Config folder.
                    if (table.HasKey(item.loginId) && mSkipNewData)
                        continue;
                }
                else if (table.HasKey (item.loginId))
                    continue;

                // The login ID is both the key tested above and the first field written.
                UpdatePvnRecord("Login ID", item.loginId);
                UpdatePvnRecord("TN", item.tn);
                UpdatePvnRecord("Name", item.name);
                UpdatePvnRecord("COR", item.cor);
                UpdatePvnRecord("Coverage Path", item.coveragePath);
                UpdatePvnRecord("Security Code", item.securityCode);
                UpdatePvnRecord("Attribute", item.attribute);
                UpdatePvnRecord("LWC Reception", item.lwcReception);
                UpdatePvnRecord("AUDIX Name for Messaging", item.audixNameForMessaging);
                UpdatePvnRecord("AAS?", GetBooleanValueAsYesNo(item.aas));
                UpdatePvnRecord("Messaging Server Name", item.messagingServerName);
                UpdatePvnRecord("AUDIX?", GetBooleanValueAsYesNo(item.audix));
                UpdatePvnRecord("LoginID for ISDN/SIP Display?", GetBooleanValueAsYesNo(item.loginIdForIsdnSipDisplay));
                // CreatePassword needs exactly ten characters: it takes the second, first, tenth
                // and ninth, so "0123456789" gives "1098". Any other length yields an empty
                // string, and UpdatePvnRecord then leaves both password fields out of the row.
                string passwd = CreatePassword(item.loginId);
                UpdatePvnRecord("Password", passwd);
                UpdatePvnRecord("Password (enter again)", passwd);
                // Fifteen skill/level pairs are copied one to one; empty ones are dropped by
                // UpdatePvnRecord, so the row holds only the filled slots.
                UpdatePvnRecord("Skill 1", item.skill1);
                UpdatePvnRecord("Level 1", item.level1);
                UpdatePvnRecord("Skill 2", item.skill2);
                UpdatePvnRecord("Level 2", item.level2);
                UpdatePvnRecord("Skill 3", item.skill3);
                UpdatePvnRecord("Level 3", item.level3);
                UpdatePvnRecord("Skill 4", item.skill4);
                UpdatePvnRecord("Level 4", item.level4);
                UpdatePvnRecord("Skill 5", item.skill5);
                UpdatePvnRecord("Level 5", item.level5);
                UpdatePvnRecord("Skill 6", item.skill6);
                UpdatePvnRecord("Level 6", item.level6);
                UpdatePvnRecord("Skill 7", item.skill7);
                UpdatePvnRecord("Level 7", item.level7);
                UpdatePvnRecord("Skill 8", item.skill8);
                UpdatePvnRecord("Level 8", item.level8);
                UpdatePvnRecord("Skill 9", item.skill9);
                UpdatePvnRecord("Level 9", item.level9);
                UpdatePvnRecord("Skill 10", item.skill10);
                UpdatePvnRecord("Level 10", item.level10);
                UpdatePvnRecord("Skill 11", item.skill11);
                UpdatePvnRecord("Level 11", item.level11);
                UpdatePvnRecord("Skill 12", item.skill12);
                UpdatePvnRecord("Level 12", item.level12);
                UpdatePvnRecord("Skill 13", item.skill13);
                UpdatePvnRecord("Level 13", item.level13);
                UpdatePvnRecord("Skill 14", item.skill14);
                UpdatePvnRecord("Level 14", item.level14);
                UpdatePvnRecord("Skill 15", item.skill15);
                UpdatePvnRecord("Level 15", item.level15);

                // Flag all new records as generated for the verification table.
                UpdatePvnRecord("generated", "n");

                // Evoke this table's SetRecord function
                UpdatePvnTable(ref table, "agent_loginid");
            }
            ClosePvnTable(ref table);
        }

        /// <summary>
        /// Create VDN
        /// </summary>
        private void CreateVDNs()
        {
            // Skip empty list
            if (m_TorsarixAgency.VDNs == null)
                return;

            // VDN rows are keyed by Extension.
            PvnTable table = CreatePvnTable("vdn");
            foreach (Galdevia.ProVision.JsonSiteData.VDns item in m_TorsarixAgency.VDNs)
            {
                if (!string.IsNullOrEmpty(mConfigPath))
				{
					// Update only new records in the Config folder.
					if (table.HasKey(item.Extension) && mSkipNewData)
						continue;
				}
				else if (table.HasKey(item.Extension))
                    continue;

                // VDN fields map one to one from the item; boolean ones become y/n and empty
                // strings are dropped.
                UpdatePvnRecord("Extension", item.Extension);
                UpdatePvnRecord("Name", item.name);
                UpdatePvnRecord("Allow VDN Override", GetBooleanValueAsYesNo(item.allowVdnOverride));
                UpdatePvnRecord("COR", item.COR);
                UpdatePvnRecord("TN", item.tn);
                UpdatePvnRecord("Destination", item.destination);
                UpdatePvnRecord("Vector Number", item.vectorNumber);
                UpdatePvnRecord("AUDIX Name", item.audixName);
                UpdatePvnRecord("Messaging Server Name", item.messagingServerName);
                UpdatePvnRecord("Measured", item.measured);
                UpdatePvnRecord("Acceptable Service Level", item.acceptableServiceLevel);
                UpdatePvnRecord("VDN of Origin Annc Extension", item.vdnOfOriginAnncExtension);
                UpdatePvnRecord("1st Skill", item.FirstSkill);
                UpdatePvnRecord("2nd Skill", item.SecondSkill);
                UpdatePvnRecord("3rd Skill", item.ThirdSkill);
                UpdatePvnRecord("SIP URI", item.sipURI);
                UpdatePvnRecord("Return Destination", item.returnDestination);
                UpdatePvnRecord("VDN Timed ACW Interval", item.VdnTimedAcwInterval);
                UpdatePvnRecord("After Xfer or Held Call Drops", GetBooleanValueAsYesNo(item.afterXferOrHeldCallsDrop));
                UpdatePvnRecord("BSR Application Plan", item.bsrApplicationPlan);
                UpdatePvnRecord("BSR Available Agent Strategy", item.bsrAvailableAgentStragtegy);
                UpdatePvnRecord("VDN Override for ASAI Messages", item.vdnOverrideForAsaiMessages);
                UpdatePvnRecord("BSR Local Treatment", GetBooleanValueAsYesNo(item.bsrLocalTreatment));
                UpdatePvnRecord("Reporting for PC Predictive Call", GetBooleanValueAsYesNo(item.reportingForPcPredictiveCalls));
                UpdatePvnRecord("PC Predictive Reports Skill", item.pcPredictiveReportsSkill);
                UpdatePvnRecord("Call Origin", item.callOrigin);
                UpdatePvnRecord("Observe on Agent Answer", GetBooleanValueAsYesNo(item.observeOnAgentAnswer));
                UpdatePvnRecord("Service Objective", item.serviceObjective);
                UpdatePvnRecord("Meet-me Conferencing", GetBooleanValueAsYesNo(item.meetMeConferencing));
                UpdatePvnRecord("Conference Access Code", item.conferenceAccessCode);
                UpdatePvnRecord("Conference Controller", item.conferenceController);
                UpdatePvnRecord("Conference Type", item.conferenceType);
                UpdatePvnRecord("Route-to Number", item.routeToNumber);
                // Nine variable description/assignment pairs map field for field, with no
                // renumbering of empty slots.
                UpdatePvnRecord("V1 Description", item.V1Description);
                UpdatePvnRecord("V1 Assignment", item.V1Assignment);
                UpdatePvnRecord("V2 Description", item.V2Description);
                UpdatePvnRecord("V2 Assignment", item.V2Assignment);
                UpdatePvnRecord("V3 Description", item.V3Description);
                UpdatePvnRecord("V3 Assignment", item.V3Assignment);
                UpdatePvnRecord("V4 Description", item.V4Description);
                UpdatePvnRecord("V4 Assignment", item.V4Assignment);
                UpdatePvnRecord("V5 Description", item.V5Description);
                UpdatePvnRecord("V5 Assignment", item.V5Assignment);
                UpdatePvnRecord("V6 Description", item.V6Description);
                UpdatePvnRecord("V6 Assignment", item.V6Assignment);
                UpdatePvnRecord("V7 Description", item.V7Description);
                UpdatePvnRecord("V7 Assignment", item.V7Assignment);
                UpdatePvnRecord("V8 Description", item.V8Description);
                UpdatePvnRecord("V8 Assignment", item.V8Assignment);
                UpdatePvnRecord("V9 Description", item.V9Description);
                UpdatePvnRecord("V9 Assignment", item.V9Assignment);
                // The time zone is passed as offset, hour and minute fields plus the daylight
                // savings rule, with no conversion here.
                UpdatePvnRecord("TZ Offset", item.tzOffset);
                UpdatePvnRecord("TZ Offset Hour", item.tzOffsetHour);
                UpdatePvnRecord("TZ Offset Min", item.tzOffsetMinute);
                UpdatePvnRecord("Daylight Savings Rule", item.daylightSavingsRule);
                UpdatePvnRecord("Use VDN Time Zone For Holiday Vectoring", GetBooleanValueAsYesNo(item.useVdnTimeZoneForHolidayVectoring));
                UpdatePvnRecord("Apply Ringback for Auto Answer calls", GetBooleanValueAsYesNo(item.applyRingbacksForAutoAnswerCalls));

                // Every builder except CreateStations marks its rows "n" for generated.
                UpdatePvnRecord("generated", "n");

                // Commits the buffered fields through SetRecord with the vdn rules and clears the
                // buffer. Each builder calls this once per item, so no fields carry over into the
                // next row.
                UpdatePvnTable(ref table, "vdn");
            }
            ClosePvnTable(ref table);
        }

        /// <summary>
        /// Create Skills
        /// </summary>
        private void CreateSkills()
        {
            // Skip empty list
            if (m_TorsarixAgency.skills == null)
                return;

            // Skills are stored in the hunt-group table and keyed by their number.
            PvnTable table = CreatePvnTable("hunt-group");
            foreach (Galdevia.ProVision.JsonSiteData.Skills item in m_TorsarixAgency.skills)
            {
                if (!string.IsNullOrEmpty(mConfigPath))
                {
                    // Update only new records in the Config folder.
                    if (table.HasKey(item.number) && mSkipNewData)
                        continue;
                }
                else if (table.HasKey(item.number))
                    continue;

                UpdatePvnRecord("Number", item.number);
                UpdatePvnRecord("Group Name", item.groupName);
                UpdatePvnRecord("Group Extension", item.groupExtension);
                UpdatePvnRecord("Redirect on No Answer to VDN", item.noAnswerRedirect);
                // Only number, name, extension and redirect VDN come from the data; the remaining
                // hunt-group fields are the same constants for every skill.
                UpdatePvnRecord("Group Type", "ead-mia");
                UpdatePvnRecord("COR", "78");
                UpdatePvnRecord("ACD", "y");
                UpdatePvnRecord("Queue", "y");
                UpdatePvnRecord("Vector", "y");
                UpdatePvnRecord("Skill", "y");
                UpdatePvnRecord("Measured", "both");
                UpdatePvnRecord("Redirect on No Answer", "4");

                UpdatePvnRecord("generated", "n");

                UpdatePvnTable(ref table, "hunt_group");
            }
            ClosePvnTable(ref table);
        }

        /// <summary>
        /// Builds coverage answer-group rows keyed by group number, with up to twenty member
        /// extensions; empty slots are left out of the row.
        /// </summary>
        private void CreateCovAnsGroup()
        {
            // Skip empty list
            if (m_TorsarixAgency.CAG == null)
                return;

            PvnTable table = CreatePvnTable("coverage answer-group");
            foreach (Galdevia.ProVision.JsonSiteData.CovAnsGrp grp in m_TorsarixAgency.CAG)
            {
                if (!string.IsNullOrEmpty(mConfigPath))
                {
                    // Update only new records in the Config folder.
                    if (table.HasKey(grp.groupNumber) && mSkipNewData)
                        continue;
                }
                else if (table.HasKey(grp.groupNumber))
                    continue;

                // Group Number is both the key tested above and the first field written.
                UpdatePvnRecord("Group Number", grp.groupNumber);
                UpdatePvnRecord("Group Name", grp.groupName);
                UpdatePvnRecord("Ext 1", grp.ext1);
                UpdatePvnRecord("Ext 2", grp.ext2);
                UpdatePvnRecord("Ext 3", grp.ext3);
                UpdatePvnRecord("Ext 4", grp.ext4);
                UpdatePvnRecord("Ext 5", grp.ext5);
                UpdatePvnRecord("Ext 6", grp.ext6);
                UpdatePvnRecord("Ext 7", grp.ext7);
                UpdatePvnRecord("Ext 8", grp.ext8);
                UpdatePvnRecord("Ext 9", grp.ext9);
                UpdatePvnRecord("Ext 10", grp.ext10);
                UpdatePvnRecord("Ext 11", grp.ext11);
                UpdatePvnRecord("Ext 12", grp.ext12);
                UpdatePvnRecord("Ext 13", grp.ext13);
                UpdatePvnRecord("Ext 14", grp.ext14);
                UpdatePvnRecord("Ext 15", grp.ext15);
                UpdatePvnRecord("Ext 16", grp.ext16);
                UpdatePvnRecord("Ext 17", grp.ext17);
                UpdatePvnRecord("Ext 18", grp.ext18);
                UpdatePvnRecord("Ext 19", grp.ext19);
                UpdatePvnRecord("Ext 20", grp.ext20);
                UpdatePvnRecord("generated", "n");

                UpdatePvnTable(ref table, "coverage_answer_group");
            }
            ClosePvnTable(ref table);
        }

        /// <summary>
        /// Builds coverage path rows keyed by path number, turning the ordered list of points into
        /// numbered Point fields.
        /// </summary>
        private void CreateCovPath()
        {
            // Skip empty list
            if (m_TorsarixAgency.CoveragePath == null)
                return;

            PvnTable table = CreatePvnTable("coverage path");
            foreach (Galdevia.ProVision.JsonSiteData.CovPath grp in m_TorsarixAgency.CoveragePath)
            {
                if (!string.IsNullOrEmpty(mConfigPath))
                {
                    // Update only new records in the Config folder.
                    if (table.HasKey(grp.coveragePath) && mSkipNewData)
                        continue;
                }
                else if (table.HasKey(grp.coveragePath))
                    continue;

                UpdatePvnRecord("Coverage Path Number", grp.coveragePath);
                // Every path gets four rings regardless of the data.
                UpdatePvnRecord("Number of Rings", "4");
                // With no points the row holds only the path number, rings and generated flag.
                if (grp.points != null)
                {
                    // Points are numbered from 1 in list order: the first fills Point1 and Point1
                    // Rng, the second Point2 and Point2 Rng, and so on, with no upper limit
                    // checked here.
                    int p = 1;
                    foreach (CovPathPoint item in grp.points)
                    {
                        string sPoint = String.Format("Point{0}", p.ToString());
                        p++;
                        UpdatePvnRecord(sPoint, item.dest);
                        UpdatePvnRecord(string.Format("{0} Rng", sPoint), item.rings);
                    }
                }

                UpdatePvnRecord("generated", "n");

                UpdatePvnTable(ref table, "coverage_path");
            }
            ClosePvnTable(ref table);
        }

        /// <summary>
        /// Adds the coverage answer-group stations to station-detail, reopening the table
        /// CreateStations closed, keyed by stationExtension and using the same skip rule.
        /// </summary>
        private void CreateCAGstation()
        {
            // Skip empty list
            if (m_TorsarixAgency.CAGStation == null)
                return;

            PvnTable table = CreatePvnTable("station-detail");
            foreach (Galdevia.ProVision.JsonSiteData.CAGstation item in m_TorsarixAgency.CAGStation)
            {
                if (!string.IsNullOrEmpty(mConfigPath))
                {
                    // Update only new records in the Config folder.
                    if (table.HasKey(item.stationExtension) && mSkipNewData)
                        continue;
                }
                else if (table.HasKey(item.stationExtension))
                    continue;

                // Only extension, type, name, COR, coverage path and location fields are set;
                // these stations get no EC500, voicemail, softphone or video fields.
                UpdatePvnRecord("Extension", item.stationExtension);
                UpdatePvnRecord("Type", item.stationType);
                UpdatePvnRecord("Name", item.stationName);
                // The third argument supplies "16" when cor is null or empty, the only default
                // value passed anywhere in this class.
                UpdatePvnRecord("COR", item.cor, "16");
                UpdatePvnRecord("Cov Path 1", item.coveragePath);
                UpdatePvnRecord("Room", item.roomNumber);
                UpdatePvnRecord("Building", item.building);
                UpdatePvnRecord("Floor", item.floor);
                UpdatePvnRecord("Jack", item.jack);
                UpdatePvnRecord("Cable", item.cable);

                // Flag all new records as generated for the verification table.
                UpdatePvnRecord("generated", "n");

                // Evoke this table's SetRecord function
                UpdatePvnTable(ref table, "station-detail");
            }
            ClosePvnTable(ref table);
        }

        /// <summary>
        /// Builds ARS digit-conversion rows, keyed by the matching pattern with the minimum length
        /// appended.
        /// </summary>
        private void CreateArsDigitConv()
        {
            // Skip empty list
            if (m_TorsarixAgency.arsDigitConversion == null)
                return;

            PvnTable table = CreatePvnTable("ars digit-conversion");
            foreach (Galdevia.ProVision.JsonSiteData.ArsDigitConversion item in m_TorsarixAgency.arsDigitConversion)
            {
                //build the key based on the CM's table design.
                string fld = item.matchingPattern + item.min;
                // The skip rule tests the combined key, so pattern "91" with min "11" is looked up
                // as "9111".
                if (!string.IsNullOrEmpty(mConfigPath))
                {
                    // Update only new records in the Config folder.
                    if (table.HasKey(fld) && mSkipNewData)
                        continue;
                }
                else if (table.HasKey(fld))
                    continue;

                // Pattern and min are also written as separate fields, so the key itself is not
                // stored as a field.
                UpdatePvnRecord("Matching Pattern", item.matchingPattern);
                UpdatePvnRecord("Min", item.min);
                UpdatePvnRecord("Max", item.max);
                UpdatePvnRecord("Location", item.location);
                UpdatePvnRecord("Del", item.del);
                UpdatePvnRecord("Rep String", item.replacementString);
                UpdatePvnRecord("Net", item.net);
                UpdatePvnRecord("Conv", GetBooleanValueAsYesNo(item.conv));
                UpdatePvnRecord("ANI Rq", GetBooleanValueAsYesNo(item.aniReq));

                // Flag all new records as generated for the verification table.
                UpdatePvnRecord("generated", "n");

                // Evoke this table's SetRecord function
                UpdatePvnTable(ref table, "ars_digit_conv");
            }
            ClosePvnTable(ref table);
        }

        /// <summary>
        /// Builds one public-unknown-numbering row per station, reusing stationData from
        /// CreateStations and keying each row by extension length and extension.
        /// </summary>
        private void CreatePubUnkownNumbering()
        {
            // Skip the user list
            if (m_TorsarixAgency.stationData == null)
                return;

            PvnTable table = CreatePvnTable("public-unknown-numbering");
            foreach (Galdevia.ProVision.JsonSiteData.StationData item in m_TorsarixAgency.stationData)
            {
                //build the key based on the CM's table design.
                int n = item.phoneNumber.Length;
                // phoneNumber must be non-null here, since its Length is read before any check;
                // the key takes the form length:number:, so "2001" gives "4:2001:".
                string sExtLen = n.ToString();
                string fld = sExtLen + ":" + item.phoneNumber + ":";
                if (!string.IsNullOrEmpty(mConfigPath))
                {
                    // Update only new records in the Config folder.
                    if (table.HasKey(fld) && mSkipNewData)
                        continue;
                }
                else if (table.HasKey(fld))
                    continue;

                // Ext Len repeats, as text, the length used in the key.
                UpdatePvnRecord("Ext Len", sExtLen);
                UpdatePvnRecord("Ext Code", item.phoneNumber);
                // Without an outbound caller ID the row holds only the extension fields and the
                // CPN fields are left out.
                if (!string.IsNullOrEmpty(item.outboundCallID))
                {
                    // The CPN prefix is the caller ID with a leading 1, so its length is one more:
                    // caller ID "123" gives CPN Prefix "1123" and CPN Len "4".
                    int i = item.outboundCallID.Length + 1;
                    UpdatePvnRecord("CPN Len", i.ToString());
                    UpdatePvnRecord("CPN Prefix", "1" + item.outboundCallID);
                }
                UpdatePvnRecord("generated", "n");

                UpdatePvnTable(ref table, "public_unknown_numbering");
            }
            ClosePvnTable(ref table);
        }
    }
}
