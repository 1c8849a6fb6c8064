/*
 * Writes the call management section of a parsed site record, together with the record's VDNs,
 * skills and agent ids, into nine CMS tables. Each writer opens a table by name, checks whether
 * the row's key is already present, fills the record field by field, commits it under a fixed tag
 * and closes the table. CreateTables calls the writers in a fixed order because two fields are
 * shared: acdNumber is set while users are read and goes into the key of every later table except
 * feature access, and agentGroupName is set while agent groups are written and is used by group
 * members. Whether an existing key is skipped depends on the config path and the skip flag.
 */
using System;
using System.ComponentModel;
using System.Linq;

using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Importer;

namespace Galdevia.ProVision.PvnWebServiceParser
{
    class CmsTableParser : TableParser
    {
        /// <summary>
        /// Consulted only when a config path is set: then true skips rows whose key exists, and
        /// false lets the writer go on with such a row.
        /// </summary>
        bool mSkipNewData;
        /// <summary>
        /// Empty means no config path; in that mode a row whose key exists is always skipped,
        /// whatever mSkipNewData says.
        /// </summary>
        string mConfigPath;
        /// <summary>
        /// Taken from the first user with a non-empty loginACD and never changed after; it stays
        /// null if no user has one, and null concatenates as an empty string, so keys then start
        /// with the separator, e.g. "|u1|5000".
        /// </summary>
        string acdNumber;
        /// <summary>
        /// Set from the first user's id in CreateCmsAgentGroups and reused by every group and
        /// member row.
        /// </summary>
        string agentGroupName;

       /// <summary>
       /// The config path goes to the base class and is also kept here to choose the duplicate-key
       /// rule; with the defaults every writer skips existing keys.
       /// </summary>
       public CmsTableParser(JsonSiteData.TorsaRixData agency, JsontoPvnParser.AuraDevice device, string RulesXmlLoc, string ResultsLoc, BackgroundWorker bgWkr, string configPath="", bool skipNewData = false)
           : base(agency, device, RulesXmlLoc, ResultsLoc, bgWkr, configPath)
       {
           
           mConfigPath = configPath;
           mSkipNewData = skipNewData;
       }

       /// <summary>
       /// Populates all orderedd CMS tables
        /// called by JsonToPvnParser
       /// </summary>
       public override void CreateTables()
       {
           // With no cms section none of the nine tables is written, including VDNs, skills and
           // login ids, which are read from outside it.
           if (m_TorsarixAgency.cms == null ) { return; }

           // Must stay first: it sets acdNumber, which the access, VDN, skill, login, group and
           // member keys all include.
           CreateCmsUser();
           CreateCmsFeatureAccess();
           CreateCmsVdnAccess();
           CreateCmsSplitSkillAccess();
           CreateCmsVdns();
           CreateCmsSplitSkill();
           CreateCmsLoginIds();
           // Must precede CreateCmsAgntGrpMembers, which keys and fills its rows with the
           // agentGroupName set here.
           CreateCmsAgentGroups();
           CreateCmsAgntGrpMembers();

           UpdateBackgroundWorker((int)m_device);
       }

        void CreateCmsUser()
        {
            JsonSiteData.CallMgtSystem cms = m_TorsarixAgency.cms;
            if (cms.users.Count == 0) { return; }

            foreach (var user in cms.users)
            {
                // Lower-cased so "Add" or "ADD" also match; any other action writes no row.
                string action = user.action.ToLower();
                // administrator true maps to login_type "A", false to "N".
                string type = user.administrator ? "A" : "N";
                // Runs before the action check, so a user that is not added can still supply
                // acdNumber. Example: loginACD values "", "2", "3" give acdNumber "2".
                if (string.IsNullOrEmpty(acdNumber))
                {
                    acdNumber = user.loginACD;
                }

                if (action == "add")
                {
                    PvnTable pvnTable = CreatePvnTable("cms users");

                    // This table is keyed by user id alone, not by ACD.
                    string userId = user.userId;
                    // With a config path, an existing key is skipped only when mSkipNewData is
                    // set; without one it is always skipped. The table is closed before continue
                    // so every opened table is closed on each path.
                    if (!string.IsNullOrEmpty(mConfigPath))
                    {
                        if (pvnTable.HasKey(userId) && mSkipNewData) { ClosePvnTable(ref pvnTable); continue; }
                    }
                    else
                    {
                        if (pvnTable.HasKey(userId)) { ClosePvnTable(ref pvnTable); continue; }
                    }

                    UpdatePvnRecord("user_id", userId);

                    UpdatePvnRecord("user_name", user.userName);
                    UpdatePvnRecord("room_number", user.roomNumber);
                    UpdatePvnRecord("telephone_number", user.phoneNumber);
                    UpdatePvnRecord("printer_name", user.defaultPrinterName);
                    UpdatePvnRecord("max_window_count", user.maxUserWindowCount);
                    UpdatePvnRecord("min_refresh_rate", user.minimumRefreshRate);
                    UpdatePvnRecord("login_acd", user.loginACD);
                    UpdatePvnRecord("login_type", type);
                    // generated is set to "n" on every row this class writes.
                    UpdatePvnRecord("generated", "n");

                    // In each writer the record is committed with UpdatePvnTable before the table
                    // is closed.
                    UpdatePvnTable(ref pvnTable, "cmsuser-torsarix");

                    ClosePvnTable(ref pvnTable);
                }
            }
        }

        void CreateCmsFeatureAccess()
        {
            JsonSiteData.CallMgtSystem cms = m_TorsarixAgency.cms;
            // A single record, not a list, so at most one feature access row is written per run;
            // reading it before the null check only copies the reference.
            JsonSiteData.CmsFeatureAccess fa = cms.featureAccess;
            if (cms.featureAccess == null) { return; }

            PvnTable pvnTable = CreatePvnTable("cms feature access");

            string userId = fa.userId;
            if (!string.IsNullOrEmpty(mConfigPath))
            {
                // Returns rather than continuing, since there is only one row to write.
                if (pvnTable.HasKey(userId) && mSkipNewData) { ClosePvnTable(ref pvnTable); return; }
            }
            else
            {
                if (pvnTable.HasKey(userId)) { ClosePvnTable(ref pvnTable); return; }
            }

            UpdatePvnRecord("user_id", userId);
            // Only the exact string "1" grants access: "0", "true", "" and null all become "n".
            // The same mapping is used for every read, write and exceptions flag in the access
            // tables.
            UpdatePvnRecord("agent_admin_read", fa.agentAdministrationRead == "1" ? "y" : "n");
            UpdatePvnRecord("agent_admin_write", fa.agentAdministrationWrite == "1" ? "y" : "n");
            UpdatePvnRecord("call_center_read", fa.callCenterAdministrationRead == "1" ? "y" : "n");
            UpdatePvnRecord("call_center_write", fa.callCenterAdministrationWrite == "1" ? "y" : "n");
            UpdatePvnRecord("cust_report_read", fa.customReportsRead == "1" ? "y" : "n");
            UpdatePvnRecord("cust_report_write", fa.customReportsWrite == "1" ? "y" : "n");
            UpdatePvnRecord("dictionary_read", fa.dictionaryRead == "1" ? "y" : "n");
            UpdatePvnRecord("dictionary_write", fa.dictionaryWrite == "1" ? "y" : "n");
            UpdatePvnRecord("exceptions_read", fa.exceptionsRead == "1" ? "y" : "n");
            UpdatePvnRecord("exceptions_write", fa.exceptionsWrite == "1" ? "y" : "n");
            UpdatePvnRecord("forecast_read", fa.forecastRead == "1" ? "y" : "n");
            UpdatePvnRecord("forecast_write", fa.forecastWrite == "1" ? "y" : "n");
            UpdatePvnRecord("maintenance_read", fa.maintenanceRead == "1" ? "y" : "n");
            UpdatePvnRecord("maintenance_write", fa.maintenanceWrite == "1" ? "y" : "n");
            UpdatePvnRecord("reports_read", fa.reportsRead == "1" ? "y" : "n");
            UpdatePvnRecord("reports_write", fa.reportsWrite == "1" ? "y" : "n");
            UpdatePvnRecord("sys_setup_read", fa.cmsSystemSetupRead == "1" ? "y" : "n");
            UpdatePvnRecord("sys_setup_write", fa.CMSSystemSetupWrite == "1" ? "y" : "n");
            UpdatePvnRecord("tenant_read", fa.tenantRead == "1" ? "y" : "n");
            UpdatePvnRecord("tenant_write", fa.tenantWrite == "1" ? "y" : "n");
            UpdatePvnRecord("timetable_read", fa.timetableRead == "1" ? "y" : "n");
            UpdatePvnRecord("timetable_write", fa.timetableWrite == "1" ? "y" : "n");
            UpdatePvnRecord("user_permisn_read", fa.userPermissionsRead == "1" ? "y" : "n");
            UpdatePvnRecord("user_permisn_write", fa.userPermissionsWrite == "1" ? "y" : "n");
            UpdatePvnRecord("unix_sys_write", fa.unixSystemWrite == "1" ? "y" : "n");
            // The password column takes the passwordWrite flag; there is no read flag for it.
            UpdatePvnRecord("password", fa.passwordWrite == "1" ? "y" : "n");
            UpdatePvnRecord("generated", "n");


            UpdatePvnTable(ref pvnTable, "cmsftraccess-torsarix");

            ClosePvnTable(ref pvnTable);
        }

        void CreateCmsVdnAccess()
        {
            JsonSiteData.CallMgtSystem cms = m_TorsarixAgency.cms;
            if (cms.vdnAccess.Count == 0) { return; }

            foreach (var vdnAccess in cms.vdnAccess)
            {
                if (vdnAccess.action.ToLower() == "add")
                {
                    PvnTable pvnTable = CreatePvnTable("cms vdn access");

                    string userId = vdnAccess.userId;
                    string vdn = vdnAccess.vdn;
                    // Pipe-separated key: acdNumber "1", user "u1" and vdn "5000" give
                    // "1|u1|5000".
                    string key = acdNumber + "|" + userId + "|" + vdn;

                    if (!string.IsNullOrEmpty(mConfigPath))
                    {
                        if (pvnTable.HasKey(key) && mSkipNewData) { ClosePvnTable(ref pvnTable); continue; }
                    }
                    else
                    {
                        if (pvnTable.HasKey(key)) { ClosePvnTable(ref pvnTable); continue; }
                    }

                    UpdatePvnRecord("acd_number", acdNumber);
                    UpdatePvnRecord("user_id", userId);

                    UpdatePvnRecord("vdn", vdn);
                    UpdatePvnRecord("read", vdnAccess.read == "1" ? "y" : "n");
                    UpdatePvnRecord("write", vdnAccess.write == "1" ? "y" : "n");
                    UpdatePvnRecord("exceptions", vdnAccess.exception == "1" ? "y" : "n");
                    UpdatePvnRecord("generated", "n");

                    UpdatePvnTable(ref pvnTable, "cmsvdnaccess-torsarix");

                    ClosePvnTable(ref pvnTable);
                }
            }
        }

        void CreateCmsSplitSkillAccess()
        {
            JsonSiteData.CallMgtSystem cms = m_TorsarixAgency.cms;
            if (cms.skillAccess.Count == 0) { return; }

            foreach (var splitSkillAccess in cms.skillAccess)
            {
                if (splitSkillAccess.action.ToLower() == "add")
                {
                    PvnTable pvnTable = CreatePvnTable("cms split-skill access");
                              
                    string userId = splitSkillAccess.userId;
                    string split = splitSkillAccess.skill;
                    // Same key shape as VDN access, with the skill in the last part.
                    string key = acdNumber + "|" + userId + "|" + split;

                    if (!string.IsNullOrEmpty(mConfigPath))
                    {
                        if (pvnTable.HasKey(key) && mSkipNewData) { ClosePvnTable(ref pvnTable); continue; }
                    }
                    else
                    {
                        if (pvnTable.HasKey(key)) { ClosePvnTable(ref pvnTable); continue; }
                    }
                    UpdatePvnRecord("acd_number", acdNumber);
                    UpdatePvnRecord("user_id", userId);

                    UpdatePvnRecord("split_skill", split);
                    UpdatePvnRecord("read", splitSkillAccess.read == "1" ? "y" : "n");
                    UpdatePvnRecord("write", splitSkillAccess.write == "1" ? "y" : "n");
                    UpdatePvnRecord("exceptions", splitSkillAccess.exception == "1" ? "y" : "n");
                    UpdatePvnRecord("generated", "n");

                    UpdatePvnTable(ref pvnTable, "cmsskillaccess-torsarix");

                    ClosePvnTable(ref pvnTable);
                }
            }
        }

        void CreateCmsVdns()
        {
            // Every VDN is written; unlike the access tables there is no action filter.
            foreach (var vdn in m_TorsarixAgency.VDNs)
            {
                PvnTable pvnTable = CreatePvnTable("cms vdns");

                // VDN, split-skill, login id and agent group keys join ACD and number with a space
                // rather than a pipe: ACD "1" and extension "5000" give "1 5000".
                string key = acdNumber + " " + vdn.Extension;
                if (!string.IsNullOrEmpty(mConfigPath))
                {
                    if (pvnTable.HasKey(key) && mSkipNewData) { ClosePvnTable(ref pvnTable); continue; }
                }
                else
                {
                    if (pvnTable.HasKey(key)) { ClosePvnTable(ref pvnTable); continue; }
                }

                UpdatePvnRecord("acd_number", acdNumber);
                UpdatePvnRecord("vdn number", vdn.Extension);
                UpdatePvnRecord("vdn name", vdn.name);
                // The VDN name fills both the name and description columns; skills and login ids
                // do the same with their names.
                UpdatePvnRecord("description", vdn.name);
                UpdatePvnRecord("generated", "n");

                UpdatePvnTable(ref pvnTable, "cmsvdns-torsarix");

                ClosePvnTable(ref pvnTable);
            }
        }

        void CreateCmsSplitSkill()
        {
            foreach (var skill in m_TorsarixAgency.skills)
            {
                PvnTable pvnTable = CreatePvnTable("cms splits-skills");

                string key = acdNumber + " " + skill.number;
                if (!string.IsNullOrEmpty(mConfigPath))
                {
                    if (pvnTable.HasKey(key) && mSkipNewData) { ClosePvnTable(ref pvnTable); continue; }
                }
                else
                {
                    if (pvnTable.HasKey(key)) { ClosePvnTable(ref pvnTable); continue; }
                }

                UpdatePvnRecord("acd_number", acdNumber);
                UpdatePvnRecord("split_skill number", skill.number);
                UpdatePvnRecord("split_skill name", skill.groupName);
                UpdatePvnRecord("description", skill.groupName);
                UpdatePvnRecord("generated", "n");

                UpdatePvnTable(ref pvnTable, "cmssplitskill-torsarix");

                ClosePvnTable(ref pvnTable);
            }
        }

        void CreateCmsLoginIds()
        {
            foreach (var agentId in m_TorsarixAgency.agentIds)
            {
                PvnTable pvnTable = CreatePvnTable("cms login ids");

                string key = acdNumber + " " + agentId.loginId;
                if (!string.IsNullOrEmpty(mConfigPath))
                {
                    if (pvnTable.HasKey(key) && mSkipNewData) { ClosePvnTable(ref pvnTable); continue; }
                }
                else
                {
                    if (pvnTable.HasKey(key)) { ClosePvnTable(ref pvnTable); continue; }
                }



                UpdatePvnRecord("acd_number", acdNumber);
                UpdatePvnRecord("login id", agentId.loginId);
                UpdatePvnRecord("agent name", agentId.name);
                UpdatePvnRecord("description", agentId.name);
                UpdatePvnRecord("generated", "n");

                UpdatePvnTable(ref pvnTable, "cmsloginids-torsarix");

                ClosePvnTable(ref pvnTable);
            }
        }
                
        /// <summary>
        /// Writes one row per user, always with the same group name, which comes from the first
        /// user id. A row whose key (ACD and group name) is there already is skipped or replaced
        /// as in the other tables, so the group is written once.
        /// </summary>
        void CreateCmsAgentGroups()
        {
            JsonSiteData.CallMgtSystem cms = m_TorsarixAgency.cms;
            // Users are walked again only to pick the group name; each pass opens and closes the
            // table.
            if (cms.users.Count == 0) { return; }

            foreach (var user in cms.users)
            {
                PvnTable pvnTable = CreatePvnTable("cms agent groups");
                if (string.IsNullOrEmpty(agentGroupName))
                {
                    agentGroupName = user.userId;
                }

                // With acdNumber "1" and first user "u1", every pass builds "1 u1".
                string key = acdNumber + " " + agentGroupName;
                if (!string.IsNullOrEmpty(mConfigPath))
                {
                    if (pvnTable.HasKey(key) && mSkipNewData) { ClosePvnTable(ref pvnTable); continue; }
                }
                else
                {
                    if (pvnTable.HasKey(key)) { ClosePvnTable(ref pvnTable); continue; }
                }

                UpdatePvnRecord("acd_number", acdNumber);
                UpdatePvnRecord("agent group name", agentGroupName);
                UpdatePvnRecord("generated", "n");

                UpdatePvnTable(ref pvnTable, "cmsagentgroups-torsarix");

                ClosePvnTable(ref pvnTable);
            }
        }

        void CreateCmsAgntGrpMembers()
        {
            // Fewer than two agent ids writes no member rows: one agent gives none, two give two.
            if (m_TorsarixAgency.agentIds.Count < 2) { return; }

            foreach (var agentId in m_TorsarixAgency.agentIds)
            {
                PvnTable pvnTable = CreatePvnTable("cms agent group members");

                // If CreateCmsAgentGroups returned early for lack of users, agentGroupName is null
                // and the middle part is empty, e.g. "1||a100".
                string key = acdNumber + "|" + agentGroupName + "|" + agentId.loginId;
                if (!string.IsNullOrEmpty(mConfigPath))
                {
                    if (pvnTable.HasKey(key) && mSkipNewData) { ClosePvnTable(ref pvnTable); continue; }
                }
                else
                {
                    if (pvnTable.HasKey(key)) { ClosePvnTable(ref pvnTable); continue; }
                }

                UpdatePvnRecord("acd_number", acdNumber);
                UpdatePvnRecord("agent id", agentId.loginId);
                UpdatePvnRecord("agent group name", agentGroupName);
                UpdatePvnRecord("generated", "n");

                UpdatePvnTable(ref pvnTable, "cmsagentgroupmem-torsarix");

                ClosePvnTable(ref pvnTable);
            }
        }
    }


}
