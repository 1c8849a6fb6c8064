/*
 * Copies a parsed site record into customer portal database tables through one MySQLConnect
 * instance. It writes an organization row and a location row from agency-level values, then a
 * person row and a permission row for each station and each agent id, then one row per VDN.
 * CreateTables runs these steps in that order, only when station data is present, and then reports
 * to the background worker. ScrubDatabase is static, opens its own connection and clears the
 * portal tables in reverse list order.
 */
using System;
using System.ComponentModel;
using System.Linq;

using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Importer;

namespace Galdevia.ProVision.PvnWebServiceParser
{
    class CustPortalParser : TableParser
    {
        #region Static Constant

        /// <summary>
        /// Passed as the last Stammdaten argument for every person row, station or agent.
        /// </summary>
        const string PERSON = "P";
        const string UNPERSON = "U";

        #endregion

        /// <summary>
        /// Created once in the constructor and shared by all insert steps of this parser.
        /// </summary>
        MySQLConnect m_MySQL;

        public CustPortalParser(JsonSiteData.TorsaRixData agency, JsontoPvnParser.AuraDevice device, string ResultsLoc, BackgroundWorker bgWkr)
            : base(agency, device, "", ResultsLoc, bgWkr)
        {
            m_MySQL = new MySQLConnect();
        }

        /// <summary>
        /// Populates all customer portal tables
        /// called by JsonToPvnParser
        /// </summary>
        public override void CreateTables()
        {
            // Without station data nothing is written, including the organization, location and
            // VDN rows that do not read stations.
            if (m_TorsarixAgency.stationData == null) { return; }

            CreateOrganization();
            CreateLocation();           
            CreateUsers();
            CreateVdns();
            
            UpdateBackgroundWorker((int)m_device);
        }

        void CreateOrganization()
        {
            MySQLConnect.Orgastruktur org = new MySQLConnect.Orgastruktur(m_TorsarixAgency.producerNumber, m_TorsarixAgency.agencyName, m_TorsarixAgency.officePublishNumber);
            m_MySQL.Insert_Orgastruktur(org);
        }

        void CreateLocation()
        {
            MySQLConnect.Standort loc = new MySQLConnect.Standort(m_TorsarixAgency.locationBoothCode, m_TorsarixAgency.agencyName, m_TorsarixAgency.areaCode, m_TorsarixAgency.dataCenter);
            m_MySQL.Insert_Standort(loc);
        }

        void CreateUsers()
        {
            // Create entries for all stations
            foreach( var station in m_TorsarixAgency.stationData)
            {
                string name = station.name;
                               
                string vname = "";
                string nname = "";
                // Splits on the first comma: the part before it goes to nname and the next part to
                // vname. "A,B" gives "A" and "B"; "A, B" keeps the leading space in vname; "A,B,C"
                // drops C; a name with no comma, or starting with one, goes whole into nname.
                if (name.Contains(",") & !name.StartsWith(","))
                {
                    nname = name.Split(',')[0];
                    vname = name.Split(',')[1];
                }
                else
                {
                    nname = name;
                }
                MySQLConnect.Stammdaten person = new MySQLConnect.Stammdaten(station.email, vname, nname, station.phoneNumber, station.phoneTemplate, PERSON);
                m_MySQL.Insert_Stammdaten(person);
                MySQLConnect.Berechtigungen perms = new MySQLConnect.Berechtigungen(station.phoneNumber, "Test", station.cos, station.cor);
                m_MySQL.Insert_Berechtigungen(perms);
            }

            // Create entries for all AgentIds
            if (m_TorsarixAgency.agentIds == null) { return; }
            foreach( var agentId in m_TorsarixAgency.agentIds)
            {
                string name = agentId.name;

                string vname = "";
                string nname = "";
                if (name.Contains(",") & !name.StartsWith(","))
                {
                    nname = name.Split(',')[0];
                    vname = name.Split(',')[1];
                }
                else
                {
                    nname = name;
                }
                // Agent rows pass an empty string where stations pass email, the login id where
                // stations pass the phone number, and a fixed literal where stations pass the
                // phone template.
                MySQLConnect.Stammdaten person = new MySQLConnect.Stammdaten("", vname, nname, agentId.loginId, "J179CC", PERSON);
                m_MySQL.Insert_Stammdaten(person);
                // An empty string takes the place stations fill with cos.
                MySQLConnect.Berechtigungen perms = new MySQLConnect.Berechtigungen(agentId.loginId, "Test", "", agentId.cor);
                m_MySQL.Insert_Berechtigungen(perms);
            }
        }

        void CreateVdns()
        {
            // A missing VDN list only skips this step; the earlier rows are already written.
            if (m_TorsarixAgency.VDNs == null) { return; }
            foreach( var vdn in m_TorsarixAgency.VDNs)
            {
                MySQLConnect.Vdn dbVdn = new MySQLConnect.Vdn(vdn.Extension, vdn.destination, vdn.vectorNumber, vdn.name);
                m_MySQL.Insert_Vdn(dbVdn);
            }
        }

        public static void ScrubDatabase()
        {
            MySQLConnect cust = new MySQLConnect();
            // Reverse works in place on the shared static list, so the second Reverse is needed to
            // leave it in its declared order for later callers.
            lCustPortalTables.Reverse();    // remove foreign keys first, then the tables
            foreach(string tab in lCustPortalTables)
            {
                cust.SrubTable(tab);
            }
            lCustPortalTables.Reverse();    // put back in original order
        }
    }
}
