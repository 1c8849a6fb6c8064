/*
 * Carries the choices for one report run: cover page placement, report name, customer name and
 * note with flags for whether they may be edited, report type, the config, CSV, text and mapping
 * file settings, and a free-form string attribute map. Most values are plain fields behind
 * properties; the rules sit in ReportName, CanCoverPage and the attribute helpers.
 */
using System.Collections.Generic;

namespace Galdevia.ProVision.ReportHub.Model
{
    public class DetailsData
    {
        /// <summary>
        /// Both default to true. ButtonsReport.OpenWorksheet reads them: with CoverPage false its
        /// first table reuses the details sheet, and with CoverPageLast true a new first table
        /// sheet is inserted before the details sheet.
        /// </summary>
        private bool m_bCoverPage = true;
        private bool m_bCoverPageLast = true;
        private string m_sReportName = "";
        private string m_sCustomerName = "";
        private string m_sNote = "";
        private string m_sReportType = "";
        private string m_sConfig = "";
        private string m_sCsvFile = "";
        private string m_sTextFile = "";
        private string m_sMappingFile = "";
        /// <summary>
        /// Both default to true and are only stored and returned here.
        /// </summary>
        private bool m_bCanCustomerName = true;
        private bool m_bCanNote = true;
        private Dictionary<string, string> m_dictAttributes = new Dictionary<string, string>();

        /// <summary>
        /// Display names of report types, compared against ReportType; they are static fields
        /// rather than constants, so they can be reassigned at run time.
        /// </summary>
        public static string MULTI_GRID_REPORT = "Multi Grid Report";
        public static string BUTTONS_REPORT = "Station Buttons Report";
        public static string AGENT_SKILL_REPORT = "Agent Skill Usage by Skill Report";
        public static string VECTOR_SCANNING_REPORT = "Vector Scanning Report";
        public static string VDN_USAGE_BY_VECTOR_REPORT = "VDN Usage by Vector Report";
        public static string ANNOUNCEMENTS_IN_VECTORS_REPORT = "Announcements in Vectors Report";
        public static string VARIABLES_IN_VECTORS_REPORT = "Variables in Vectors Report";
        public static string VECTOR_VARIABLES_REPORT = "Vector Variables Report";
        public static string BUTTON_PARAMETER_PLACEHOLDER_REPORT = "Button Parameter Placeholder Report";
        public static string EXTENSION_USAGE_REPORT = "Extension Usage Report";
        public static string CS1K_PREFIX =  "CS1K";
        public static string CS1K_DIAL_PLAN_REPORT = "CS1K - Dial Plan Report";
        public static string CS1K_ROUTES_AND_TRUNKING_REPORT = "CS1K- Routes And Trunking Report";
        public static string CS1K_END_POINTS_REPORT = "CS1K - End Points Report";
        public static string CS1K_ENDPOINT_KEYS_REPORT = "CS1K - EndPoint Keys Report";
        public static string ACOMT_USER_HELPER_REPORT = "ACOMT Users Helper Report";
        public static string MIMETO_REPORT = "MIMETO Report";
        public static string IPO_Config_REPORT = "IPO Config Report for ACO";
        public static string IPO_CONFIG_REPORT_AURA_ATHENA = "IPO Config Report for Galdevia OneCloud Private Label";
        public static string IPO_CONFIG_REPORT_HUNTGROUP_CREATION = "IPO Config Report for OCPL Hunt Group Creation";
        public static string IPO_CONFIG_REPORT_HUNTGROUP_CREATE_MEMBER = "IPO Config Report for OCPL Hunt Group Create Member";
        public static string IPO_CONFIG_REPORT_AEC_PL = "IPO Config Report for AEC-PL";
        /// <summary>
        /// Contructor
        /// </summary>
        public DetailsData()
        {
        }

        public bool CoverPage { get { return m_bCoverPage; } set { m_bCoverPage = value; } }
        public bool CoverPageLast { get { return m_bCoverPageLast; } set { m_bCoverPageLast = value; } }
        public string ReportName
        {
            get
            {
                return m_sReportName;
            }
            set
            {
                // Null or empty values are ignored, so the name stays empty until a non-empty one
                // is set and afterwards keeps the last non-empty value.
                if (!string.IsNullOrEmpty(value)) { m_sReportName = value; }
            }
        }
        public string CustomerName { get { return m_sCustomerName; } set { m_sCustomerName = value; } }
        public bool CanCustomerName { get { return m_bCanCustomerName; } set { m_bCanCustomerName = value; } }
        public string Note { get { return m_sNote; } set { m_sNote = value; } }
        public bool CanNote { get { return m_bCanNote; } set { m_bCanNote = value; } }
        public string ReportType { get { return m_sReportType; } set { m_sReportType = value; } }
        public string Config { get { return m_sConfig; } set { m_sConfig = value; } }
        public string CsvFile { get { return m_sCsvFile; } set { m_sCsvFile = value; } }
        public string TextFile { get { return m_sTextFile; } set { m_sTextFile = value; } }
        public string MappingFile { get { return m_sMappingFile; } set { m_sMappingFile = value; } }

        /// <summary>
        /// True only when ReportType equals the multi grid name exactly, case included.
        /// </summary>
        public bool CanCoverPage { get { return m_sReportType == MULTI_GRID_REPORT;  } }

        /// <summary>
        /// The setter stores the caller's dictionary itself, so later changes through either
        /// reference are shared.
        /// </summary>
        public Dictionary<string, string> Attributes { get { return m_dictAttributes; } set { m_dictAttributes = value; } }

        /// <summary>
        /// A missing key gives null rather than an exception; a null key still throws, as
        /// Dictionary does.
        /// </summary>
        public string GetAttribute(string sKey)
        {
            if (m_dictAttributes.ContainsKey(sKey))
            {
                return m_dictAttributes[sKey];
            }
            return null;
        }

        /// <summary>
        /// Adds or overwrites, so each key holds only its latest value.
        /// </summary>
        public void SetAttribute(string sKey, string sValue)
        {
            if (m_dictAttributes.ContainsKey(sKey)) 
            { 
                m_dictAttributes[sKey] = sValue; 
            }
            else
            {
                m_dictAttributes.Add(sKey, sValue);
            }
        }
    }
}
