using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Security;
using System.Xml;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Interop.WebServiceClient;

namespace Galdevia.ProVision.AS5300MT.Data
{
    /// <summary>
    /// The tables half of AS5300DataSet: the users, devices and stations the estimate fills, the
    /// models, the log and the reports; and the AS5300 user service the estimate asks.
    /// </summary>
    public partial class AS5300DataSet
    {
        #region web service
        // The user service of the AS5300 server: SOAP posted to https://host:port/UserService. An
        // answer's users are multiRef elements (UserDO, with their LocaleNaturalKeyDO and
        // TimeZoneNaturalKeyDO); the other operations answer return elements, whose children are
        // the items of a list.
        private const string USER_SERVICE = "/UserService";
        private const string SOAP_ENVELOPE_NS = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string USER_SERVICE_NS = "urn:as5300:user";
        private const string SOAP_REQUEST = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soapenv:Envelope xmlns:soapenv=\"" + SOAP_ENVELOPE_NS +
            "\" xmlns:user=\"" + USER_SERVICE_NS + "\"><soapenv:Body><{0}>{1}</{0}></soapenv:Body></soapenv:Envelope>";
        private const string CHECK_FOR_MORE_USERS = "CheckForMoreUsers";
        private static readonly string[] OPERATIONS = { GET_USERS_BY_DOAMIN, GET_DEVICES_IN_DOMAIN, GET_USER_DIRECTORYNO, GET_USER_ALIAS, GET_USERS_FOR_DEVICE, GET_DEVICES_CONFIG_FILE };
        #endregion

        // Users asked for at a time; a full batch makes the estimate ask for the next one.
        private int batchSize = 500;

        // By login name (user@domain): full name, extension, directory numbers and aliases.
        private readonly Dictionary<string, string> m_loginname_name = new Dictionary<string, string>();
        private readonly Dictionary<string, string> m_loginname_ext = new Dictionary<string, string>();
        private readonly Dictionary<string, string> m_loginname_direc = new Dictionary<string, string>();
        private readonly Dictionary<string, string> m_loginname_alias = new Dictionary<string, string>();
        // The devices of the domain, and the login names of each device's users.
        private readonly List<string> m_DeviceList = new List<string>();
        private readonly Dictionary<string, List<string>> m_device_users = new Dictionary<string, List<string>>();
        // The server's locale names (en_US) to the preferred language, and its time zone names to
        // the time zone; a name the system does not know is taken as it is, with a warning.
        private readonly Dictionary<string, string> mapLocale = new Dictionary<string, string>();
        private readonly Dictionary<string, string> mapTimeZone = new Dictionary<string, string>();
        // The user part of the login name of the user in hand.
        private string username;

        public AS5300DataSet()
        {
            DataSetName = "AS5300DataSet";
            tableLog = new LogDataTable();
            tableSummary = new SummaryDataTable();
            tableModel = new ModelDataTable();
            tableMultiSort = new MultiSortDataTable();
            tableSubscribers = new SubscribersDataTable();
            tableStation = new StationDataTable();
            tableUser = new UserDataTable();
            Tables.AddRange(new DataTable[] { tableLog, tableSummary, tableModel, tableMultiSort, tableSubscribers, tableStation, tableUser });
            foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
            {
                mapLocale[culture.Name.Replace('-', '_')] = culture.EnglishName;
            }
            foreach (TimeZoneInfo zone in TimeZoneInfo.GetSystemTimeZones())
            {
                mapTimeZone[zone.Id] = zone.Id;
            }
        }

        public LogDataTable Log { get { return tableLog; } }
        public SummaryDataTable Summary { get { return tableSummary; } }
        public ModelDataTable Model { get { return tableModel; } }
        public MultiSortDataTable MultiSort { get { return tableMultiSort; } }
        public SubscribersDataTable Subscribers { get { return tableSubscribers; } }
        public StationDataTable Station { get { return tableStation; } }
        public UserDataTable User { get { return tableUser; } }

        /// <summary>
        /// Asks the user service for operation op (an index of OPERATIONS) about key (a login name
        /// or a device) and keeps the answer. A failed request or an answer that is no SOAP stops
        /// the estimate: it is logged and false returned.
        /// </summary>
        private bool GetSaveWebServiceResponse(int op, string key)
        {
            string sOperation = OPERATIONS[op];
            string sParams;
            switch (op)
            {
                case 0:
                    int start = key == CHECK_FOR_MORE_USERS ? m_loginname_name.Count : 0;
                    sParams = Param("domainName", m_Domain) + Param("startIndex", start.ToString()) + Param("count", batchSize.ToString());
                    break;
                case 1:
                    sParams = Param("domainName", m_Domain);
                    break;
                case 4:
                    sParams = Param("deviceName", key);
                    break;
                default:
                    sParams = Param("loginName", key);
                    break;
            }
            string sRequest = string.Format(SOAP_REQUEST, sOperation, sParams);
            string sResponse = new WebClient().GetWebMethod(HTTPS + m_Host + ":" + m_Port + USER_SERVICE, m_UserName, m_Password, sOperation, sRequest);

            XmlDocument xmlDoc = new XmlDocument();
            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(xmlDoc.NameTable);
            namespaceManager.AddNamespace("soapenv", SOAP_ENVELOPE_NS);
            try
            {
                xmlDoc.LoadXml(sResponse);
                if (xmlDoc.SelectSingleNode(XML_MAIN.TrimEnd('/'), namespaceManager) == null)
                {
                    throw new XmlException("No SOAP body.");
                }
            }
            catch (Exception e)
            {
                DoLog("Error", "Web request " + sOperation + " failed: " + (string.IsNullOrEmpty(sResponse) ? e.Message : sResponse.Split('\n')[0]));
                ExceptionHandled = true;
                ReportProgress(100, "Web request failed");
                return false;
            }

            if (op == 0)
            {
                foreach (XmlNode node in xmlDoc.DocumentElement.SelectNodes(XML_MAIN + XML_MULTIREF, namespaceManager))
                {
                    SaveUserData(xmlDoc, node, namespaceManager);
                }
                return true;
            }

            List<string> values = new List<string>();
            foreach (XmlNode ret in xmlDoc.DocumentElement.SelectNodes(XML_MAIN + "*/*", namespaceManager))
            {
                XmlNodeList items = ret.SelectNodes("*");
                foreach (XmlNode item in items.Count > 0 ? items : ret.SelectNodes("."))
                {
                    if (item.InnerText != "")
                        values.Add(item.InnerText);
                }
            }
            switch (op)
            {
                case 1:
                    m_DeviceList.AddRange(values);
                    break;
                case 2:
                    m_loginname_direc[key] = string.Join(", ", values);
                    break;
                case 3:
                    m_loginname_alias[key] = string.Join(", ", values);
                    break;
                case 4:
                    if (values.Count > 0)
                        m_device_users[key] = values;
                    break;
            }
            return true;
        }

        private static string Param(string name, string value)
        {
            return "<" + name + ">" + SecurityElement.Escape(value) + "</" + name + ">";
        }

        /// <summary>
        /// Opens a ProVision form; with bCreate a form that is not there is made empty. Null when it
        /// cannot be opened.
        /// </summary>
        private List<NetTableRecord> OpenForm(string formName, bool bCreate)
        {
            List<NetTableRecord> pvnRecords = null;
            try
            {
                pvnRecords = BaseDevice.LoadForm(formName);
            }
            catch
            {
                return null;
            }
            if (pvnRecords == null && bCreate)
            {
                pvnRecords = new List<NetTableRecord>();
                if (!BaseDevice.SaveForm(pvnRecords, formName))
                {
                    return null;
                }
            }
            return pvnRecords;
        }

        #region tables

        /// <summary>
        /// A table of text columns, one Add row method a table.
        /// </summary>
        public abstract class TextDataTable : DataTable
        {
            protected TextDataTable(string name, params string[] columns)
                : base(name)
            {
                foreach (string column in columns)
                {
                    Columns.Add(column, typeof(string));
                }
            }

            public int Count
            {
                get { return Rows.Count; }
            }
        }

        public class LogDataTable : TextDataTable
        {
            public LogDataTable() : base("Log", "Severity", "Description") { }

            public DataRow AddLogRow(string Severity, string Description)
            {
                return Rows.Add(Severity, Description);
            }
        }

        public class SummaryDataTable : TextDataTable
        {
            public SummaryDataTable() : base("Summary", "ItemName", "ItemValue", "ItemValue2", "ItemValue3") { }

            public DataRow AddSummaryRow(string ItemName, string ItemValue, string ItemValue2, string ItemValue3)
            {
                return Rows.Add(ItemName, ItemValue, ItemValue2, ItemValue3);
            }
        }

        public class ModelDataTable : TextDataTable
        {
            public ModelDataTable() : base("Model", "Name", "Type") { }

            public DataRow AddModelRow(string Name, string Type)
            {
                return Rows.Add(Name, Type);
            }
        }

        public class MultiSortDataTable : TextDataTable
        {
            public MultiSortDataTable() : base("MultiSort", "Name", "Value") { }
        }

        public class SubscribersDataTable : TextDataTable
        {
            public SubscribersDataTable() : base("Subscribers", "Extension", "Type") { }

            public DataRow AddSubscribersRow(string Extension, string Type)
            {
                return Rows.Add(Extension, Type);
            }
        }

        /// <summary>
        /// The AS5300 users' data from the server: user name, the domain of the login name, name,
        /// preferred language and time zone.
        /// </summary>
        public class UserDataTable : TextDataTable
        {
            public UserDataTable() : base("User", "Username", "Email", "FirstName", "LastName", "Language", "Timezone") { }

            public DataRow AddUserRow(string Username, string Email, string FirstName, string LastName, string Language, string Timezone)
            {
                return Rows.Add(Username, Email, FirstName, LastName, Language, Timezone);
            }
        }

        /// <summary>
        /// The users to migrate as stations; Model is given in the map dialog.
        /// </summary>
        public class StationDataTable : TypedTable<StationRow>
        {
            public StationDataTable()
                : base("Station")
            {
                foreach (string column in new string[] { "Username", "Extension", "Device", "FullName", "Domain", "Model" })
                {
                    Columns.Add(column, typeof(string));
                }
            }

            public StationRow AddStationRow(string Username, string Extension, string Device, string FullName, string Domain, string Model)
            {
                return (StationRow)Rows.Add(Username, Extension, Device, FullName, Domain, Model);
            }
        }

        public class StationRow : DataRow
        {
            internal StationRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Username { get { return (string)this["Username"]; } }
            public string Extension { get { return (string)this["Extension"]; } }
            public string Device { get { return (string)this["Device"]; } }
            public string FullName { get { return (string)this["FullName"]; } }
            public string Domain { get { return (string)this["Domain"]; } }
            public string Model { get { return (string)this["Model"]; } }

            public bool IsExtensionNull()
            {
                return IsNull("Extension");
            }

            public bool IsDomainNull()
            {
                return IsNull("Domain");
            }

            public bool IsModelNull()
            {
                return IsNull("Model");
            }
        }

        #endregion
    }
}
