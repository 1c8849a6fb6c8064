/*
 * Connects a mailbox migration tool to a messaging server's web API. It maps company names to ids
 * and mailbox numbers to ids through the cached OLDetails. It then either pushes messages and
 * greetings into a mailbox by posting filled-in JSON templates, or pulls a mailbox's messages and
 * greetings by listing them over the API, copying the matching .vox files from a shared path into
 * local folders and writing a text header file for each message. Every response is parsed as XML,
 * and any response text containing "IXMError" counts as a failure. All calls share m_olWebClient
 * and the token in m_olDetails, so Initialise (or the full constructor) and the company lookup
 * must run before the other public methods are useful.
 */
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using Galdevia.ProVision.Messaging.Common.MessagingUI;
using Galdevia.ProVision.OLWebServiceClient;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Severity = Galdevia.ProVision.Messaging.Common.MessagingData.Severity;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
    /// <summary>
    /// Serves both the source-system and web interfaces from one OLDetails cache and one web
    /// client. Most public methods first check the company map, treat a company id starting with
    /// "-1" as unusable, and then turn a mailbox number into a mailbox id before making any
    /// request.
    /// </summary>
    public class OLWebImpl : SourceSystemIf, WebInterface
    {
        #region Officelinx data

        /// <summary>
        /// Holds the connection settings, the bearer token and the cached company and mailbox maps.
        /// The parameterless constructor leaves it null, so ReadFromRegistry or the full
        /// constructor must set it before any other member that reads it runs.
        /// </summary>
        private OLDetails m_olDetails;
        #endregion

        #region OL Web Service
        /// <summary>
        /// Shared HTTP helper for every lookup, update and migrate call. Initialise creates a new
        /// one, and RetrieveCompanyList replaces it when the company cache is empty.
        /// </summary>
        private OLWebClient m_olWebClient;
        #endregion

        /// <summary>
        /// True once Initialise has finished. GetOLDetails catches and logs its own failures, so
        /// this only records that the attempt ran to the end, not that the companies were loaded.
        /// </summary>
        private bool m_bInitialised = false;
        private List<string> m_Greeting;
        private int m_CustomGreetings;

        /// <summary>
        /// Builds the details from explicit settings and runs Initialise straight away, so network
        /// calls happen while the object is being constructed.
        /// </summary>
        public OLWebImpl(string host, string domainName, string userName, string pswd, bool useSSL, bool verifyCert, int timeOffset)
        {
            m_olDetails = new OLDetails(host, domainName, userName, pswd, useSSL, verifyCert, timeOffset);
            Initialise();
        }

        /// <summary>
        /// Leaves m_olDetails unset; ReadFromRegistry is expected to fill it in from stored
        /// settings.
        /// </summary>
        public OLWebImpl()
        {
        }

        /// <summary>
        /// Clears the flag, makes a fresh client and loads the company list. Exceptions from the
        /// load are logged inside GetOLDetails and do not stop the flag from being set to true.
        /// </summary>
        public override void Initialise()
        {
            m_bInitialised = false;

            m_olWebClient = new OLWebClient();
            GetOLDetails();
            m_bInitialised = true;
        }

        #region Private methods
        #region URL Maintanance

        /// <summary>
        /// In every template {0} is the host name and the later slots take ids. The scheme is
        /// always https, whatever the SSL setting.
        /// </summary>
        private const string GET_FOLDER_ID_URL = @"https://{0}/ucwebapi/api/1.0/mailboxes/{1}/folders";
        private const string MIGRATE_MESSAGE_URL = @"https://{0}/ucwebapi/api/1.0/messages/migrate";
        private const string MIGRATE_GREETING_URL = @"https://{0}/ucwebapi/api/1.0/mbxgreetings/{1}/greetings/migrate";
        private const string GET_MAILBOX_BY_ID_URL = @"https://{0}/ucwebapi/api/1.0/companies/{1}/users/{2}";
        private const string UPDATE_MAILBOX_URL = @"https://{0}/ucwebapi/api/1.0/mailboxes/{1}";
        private const string SEARCH_MAILBOX_URL = @"https://{0}/ucwebapi/api/1.0/mailboxes/{1}";
        /// <summary>
        /// Both message-list templates ask for pages of 100 records. The paging loops in
        /// RetrieveMailboxMessageSizeList and RetrieveMailboxMessages stop on the first page with a
        /// count other than 100, so the two numbers must change together.
        /// </summary>
        private const string GET_MESSAGES_BY_MAILBOX_OLD = @"https://{0}/ucwebapi/api/1.0/messages/mailboxes/{1}?page={2}&size=100";
        /// <summary>
        /// WhichGetMessageMethod chooses between the old and the new message-list path before each
        /// page request.
        /// </summary>
        private const string GET_MESSAGES_BY_MAILBOX_NEW = @"https://{0}/ucwebapi/api/1.0/user/messages/mailboxes/{1}?page={2}&size=100";

        /// <summary>
        /// {2} receives the language id as a decimal string built by GetGreetingsForMailbox.
        /// </summary>
        private const string GET_GREETINGS_BY_MAILBOX = @"https://{0}/ucwebapi/api/1.0/mbxgreetings/{1}/greetings?LanguageID={2}";
        private const string GET_LOCATION_BY_MAILBOX_ID_URL = @"https://{0}/ucwebapi/api/1.0/companies/{1}/users/{2}/locations";

        #endregion

        #region URL Parameter Maintanance
        /// <summary>
        /// GetMailboxByID always puts the requested mailbox id into its result map under this key
        /// before it adds the asked-for attributes.
        /// </summary>
        private const string ID_ATTRIBUTE = "ID";
        private const string MAILBOX_USERNAME_ATTRIBUTE = "UserName";
        private const string NAME_ATTRIBUTE = "Name";
        private const string MAILBOX_NUMBER_ATTRIBUTE = "MailboxNo";
        private const string COMPANY_ID_ATTRIBUTE = "CompanyID";
        private const string FG_ID_ATTRIBUTE = "FGroupID";
        /// <summary>
        /// GetFolderIdForMailbox compares folder names with these two values using exact,
        /// case-sensitive equality.
        /// </summary>
        private const string INBOX = "Inbox";
        private const string OUTBOX = "Outbox";
        private const string FILE_SIZE = "FileSize";
        private const string FILE_TYPE = "FileType";
        private const string FILE_NAME = "FileName";
        private const string GRT_FILE_NAME = "GreetingFileName";
        private const string GRT_NAME_TAG = "GreetingName";
        private const string GRT_TYPE = "GreetingType";
        private const string OL_PERSONAL_EXTERNAL = "External Personal";
        private const string OL_PERSONAL_INTERNAL = "Internal Personal";
        private const string OL_BUSY_EXTERNAL = "External Busy";
        private const string OL_BUSY_INTERNAL = "Internal Busy";
        /// <summary>
        /// MigrateRecordedName passes this as the greeting name. GetGreetingType maps "Name" to
        /// type "3", which is the same value as GRT_TYPE_REC_NAME.
        /// </summary>
        private const string GRT_NAME = "Name";
        private const string GRT_UNAVAILABLE_EXTERNAL = "External Unavailable";
        private const string GRT_UNAVAILABLE_INTERNAL = "Internal Unavailable";
        private const string GRT_TYPE_REC_NAME = "3";
        #endregion

        #region Message Header Tags

        /// <summary>
        /// Line format for the header file, giving lines such as "Subject = text".
        /// </summary>
        private const string pairTemplate = "{0} = {1}";
        private const string X_AV_FROM_SUBSCRIBER = "x-av-from-subscriber";
        /// <summary>
        /// SaveMsgHeaderFile copies these fields in this order, and only those present in the
        /// record. Any field whose lower-cased name contains "date" (DateTimeCreated and
        /// DeliveryDate) is reformatted as a date first.
        /// </summary>
        private readonly string[] HEADER_FIELDS = { "DateTimeCreated", "MessageID", "VoiceFormat", "FileType", "DeliveryDate", "Subject",
            "Read", "Certified", "Urgent","Private","Recent","Status","Deleted","From","To" };
        #endregion

        /// <summary>
        /// Connects, loads the company map into m_olDetails and disconnects. Any failure, including
        /// a failed connection, is logged as a warning and is not passed on to the caller.
        /// </summary>
        public void GetOLDetails()
        {
            try
            {
                ConnectToOL();

                m_olDetails.RetrieveCompanies(m_olWebClient);

                DisconnectFromOL();
            }
            catch (Exception e)
            {
                Log.Instance().LogEvent(Severity.Warning, String.Empty, e.Message);
            }
        }

        #region Connection
        /// <summary>
        /// Requests a token only when none is held. A failure is logged and rethrown as a new
        /// exception whose message names the host and the inner error, with the original exception
        /// kept as the inner exception.
        /// </summary>
        public void ConnectToOL()
        {
            if (!ConnectedToOfficelinx)
            {
                try
                {
                    m_olDetails.ConnectAndGetJWT(m_olWebClient);
                }
                catch (Exception e)
                {
                    // CONN_ERROR_MSG_OL takes the host name in {0} and the cause in {1}.
                    string errMsg = string.Format(CONN_ERROR_MSG_OL, m_olDetails.HostName, e.Message);
                    Log.Instance().LogEvent(Severity.Warning, string.Empty, errMsg);
                    throw new Exception(errMsg, e);
                }
            }
        }

        /// <summary>
        /// Disconnects only while a token is present, so calling it twice is harmless.
        /// </summary>
        public void DisconnectFromOL()
        {
            if (ConnectedToOfficelinx)
            {
                m_olDetails.DisconnectFromOL(m_olWebClient);
            }
        }
        #endregion
        #endregion

        #region Public methods
        /// <summary>
        /// Returns the cached company name to id map, loading it first with a fresh client when the
        /// map is null or empty. A load failure is only logged, so the result can still be null or
        /// empty.
        /// </summary>
        public Dictionary<string, string> RetrieveCompanyList()
        {
            if (m_olDetails.OLCompanies == null || m_olDetails.OLCompanies.Count == 0)
            {
                try
                {
                    m_olWebClient = new OLWebClient();
                    m_olDetails.RetrieveCompanies(m_olWebClient);
                }
                catch (Exception e)
                {
                    Log.Instance().LogEvent(Severity.Warning, string.Empty, "Failed to retrieve company data - {0}", e.Message);
                }
            }

            return m_olDetails.OLCompanies;
        }

        /// <summary>
        /// Expects the company name to be a key of OLCompanies, because the dictionary indexer
        /// throws for a missing key. Returns an empty string for a "-1" company or an unknown
        /// mailbox number, and the company's mailbox map is reloaded before the lookup.
        /// </summary>
        public string GetMailboxIDFromNumber(string mailbox, string company)
        {
            string id = "";
            string companyId = this.OLDetails.OLCompanies[company];
            if(companyId.StartsWith("-1"))
            {
                return id;
            }
            m_olDetails.RetrieveMailboxesByCompany(m_olWebClient, companyId);
            if (this.OLDetails.OLMailBoxes[companyId].ContainsKey(mailbox))
            { 
                id = this.OLDetails.OLMailBoxes[companyId][mailbox];
            }
            return id;
        }

        /// <summary>
        /// Reloads the company's mailbox map from the server on every call and returns the number
        /// to id map. The indexer throws if the reload did not add an entry for this company.
        /// </summary>
        public Dictionary<string, string> GetMailboxesForCompany(string companyId)
        {
            m_olDetails.RetrieveMailboxesByCompany(m_olWebClient, companyId);
            return m_olDetails.OLMailBoxes[companyId];
        }
        /// <summary>
        /// A mailbox number exists only when the company is known, its id does not start with "-1",
        /// and the freshly reloaded mailbox map contains the number as a key.
        /// </summary>
        public bool CheckSubscriberExists(string subscriber, string company)
        {
            if (m_olDetails.OLCompanies == null || m_olDetails.OLCompanies.Count < 1 || !m_olDetails.OLCompanies.ContainsKey(company))
            {
                return false;
            }
            string companyId = this.OLDetails.OLCompanies[company];
            if (companyId.StartsWith("-1"))
            {
                return false;
            }
            Dictionary<string, string> mmap = GetMailboxesForCompany(companyId);
            if (mmap == null)
            {
                return false;
            }
            if (!mmap.ContainsKey(subscriber))
            {
                return false;
            }
            return true;
        }

        

        /// <summary>
        /// Reads the full mailbox record, overwrites the elements named in updateMap, renames the
        /// root to data and writes the whole record back. The result is false on any failed step
        /// and true otherwise.
        /// </summary>
        public bool UpdateMailbox(string mailboxNo, string company, Dictionary<string,string> updateMap)
        {
            bool ret = true;
            if (m_olDetails.OLCompanies == null || m_olDetails.OLCompanies.Count < 1 ||
                !m_olDetails.OLCompanies.ContainsKey(company))
            {
                return false;
            }
            string companyId = this.OLDetails.OLCompanies[company];
            if (companyId.StartsWith("-1"))
            {
                return false;
            }
            // Takes the mailbox id from the cached map without reloading it, so the company's
            // mailboxes must already be loaded, for example by an earlier GetMailboxesForCompany
            // call.
            string mailboxId = m_olDetails.OLMailBoxes[companyId][mailboxNo];
            var url = string.Format(GET_MAILBOX_BY_ID_URL, m_olDetails.HostName, companyId, mailboxId);


            string strJsonResp;
            try
            {
                strJsonResp = m_olWebClient.LookupWebMethod(url, m_olDetails.OLJwt, "");
                if (strJsonResp.Contains("IXMError"))
                {
                    Log.Instance().LogEvent(Severity.Warning, "Migrate", "Failed to retrieve mailbox {0} for {1} - {2}", mailboxNo,
                        this.HostName, strJsonResp);
                    return false;
                }
            }
            catch (Exception e) 
            {
                Log.Instance().LogEvent(Severity.Warning, "Migrate", "Failed to retrieve mailbox {0} for {1} - {2}", mailboxNo,
                        this.HostName, e.Message);
                return false;
            }

            var updateMailBoxJson = string.Empty;

            var xdoc = new XmlDocument();

            // The web client's response text is parsed as XML even though the variable name says
            // JSON. Malformed text throws here, outside the try blocks.
            xdoc.LoadXml(strJsonResp);
            XmlNodeList nodes = xdoc.SelectNodes("/root");

            // Exactly one root record must come back; none or several ends the update with false.
            if (nodes == null || nodes.Count < 1)
            {
                Log.Instance().LogEvent(Severity.Warning, "Migrate", "Mailbox {0} for {1} not found.", mailboxNo, this.HostName);
                return false;
            } else if (nodes.Count > 1)
            {
                Log.Instance().LogEvent(Severity.Warning, "Migrate", "More than one records found for Mailbox {0} of {1}.", mailboxNo, this.HostName);
                return false;
            }

            // Each key is treated as an element path under root, so the key "FirstName" becomes
            // "root/FirstName" and its inner text is replaced by the map value.
            foreach (KeyValuePair<string,string> kvPair  in updateMap)
            {
                string nodePath = "root/" + kvPair.Key;
                try
                {
                    xdoc.SelectSingleNode(nodePath).InnerText = kvPair.Value;
                }
                catch (System.Xml.XPath.XPathException xpe)
                {
                    Log.Instance().LogEvent(Severity.Info, "Migrate", "Could not updated '{0}' value for Mailbox {1} of {2}. {3}", kvPair.Key, mailboxNo, this.HostName, xpe.Message);
                }
            }

            StringWriter writer = new StringWriter();
            using (XmlWriter xmlWriter = new XmlTextWriter(writer))
            {
                xdoc.WriteTo(xmlWriter);
            }
            updateMailBoxJson = writer.ToString(); 
            // The update endpoint expects the record wrapped in a data element, so both root tags
            // are swapped for data tags.
            updateMailBoxJson = updateMailBoxJson.Replace("<root>", "<data>");
            updateMailBoxJson = updateMailBoxJson.Replace("</root>", "</data>");

            // Builds the same URL as UPDATE_MAILBOX_URL, with the host in {0} and the mailbox id
            // in {1}.
            var updUrl = string.Format(@"https://{0}/ucwebapi/api/1.0/mailboxes/{1}", m_olDetails.HostName, mailboxId);
            try
            {
                string response = m_olWebClient.UpdateWebMethod(updUrl, m_olDetails.OLJwt, updateMailBoxJson);
                if (response.Contains("IXMError"))
                {
                    Log.Instance().LogEvent(Severity.Warning, "Migrate", "Failed to update mailbox {0} for {1} - {2}", mailboxNo,
                        this.HostName, response);
                    return false;
                }
            }
            catch (Exception e)
            {
                Log.Instance().LogEvent(Severity.Warning, "Migrate", "Failed to update mailbox {0} for {1} - {2}", mailboxNo,
                        this.HostName, e.Message);
                return false;
            }
            return ret;
        }

        /// <summary>
        /// Returns the LocID of the mailbox's "Extended absence" location, or an empty string when
        /// the company is unusable, the request throws or no such location is found. Like
        /// UpdateMailbox, it reads the mailbox id from the cached map.
        /// </summary>
        public string GetLocationID(string mailboxNo, string company)
        {
            string retVal = "";
            if (m_olDetails.OLCompanies == null || m_olDetails.OLCompanies.Count < 1 ||
                !m_olDetails.OLCompanies.ContainsKey(company))
            {
                return retVal;
            }
            string companyId = this.OLDetails.OLCompanies[company];
            if (companyId.StartsWith("-1"))
            {
                return retVal;
            }
            string mailboxId = m_olDetails.OLMailBoxes[companyId][mailboxNo];
            var url = string.Format(GET_LOCATION_BY_MAILBOX_ID_URL, m_olDetails.HostName, companyId, mailboxId);

            string strJsonResp;
            try
            {
                strJsonResp = m_olWebClient.LookupWebMethod(url, m_olDetails.OLJwt, "");
                // An error reply is only logged here; parsing still goes on, and any exception it
                // raises is caught below and ends with an empty result.
                if (strJsonResp.Contains("IXMError"))
                {

                    Log.Instance().LogEvent(Severity.Warning, "Migrate", "Failed to retrieve locations for mailbox {0} for {1} - {2}", mailboxNo,
                        this.HostName, strJsonResp);
                }
            }
            catch (Exception e)
            {
                Log.Instance().LogEvent(Severity.Warning, "Migrate", "Failed to retrieve locations for mailbox {0} for {1} - {2}", mailboxNo,
                        this.HostName, e.Message);
                return retVal;
            }
            var xdoc = new XmlDocument();
            try
            {
                xdoc.LoadXml(strJsonResp);
                XmlNodeList nodes = xdoc.SelectNodes("/root/data");

                if (nodes == null || nodes.Count < 1)
                {
                    Log.Instance().LogEvent(Severity.Warning, "Migrate", "Locations for mailbox {0} for {1} not found.", mailboxNo, this.HostName);
                }

                // The search runs only when more than one location record is returned; a single
                // record leaves the result empty.
                if (nodes.Count > 1)
                {
                    foreach (XmlNode node in nodes)
                    {
                        var locName = node.SelectSingleNode("LocName").InnerText;
                        // Both capitalisations of the name are accepted, and the first match wins.
                        if (locName.Equals("Extended absence") || locName.Equals("Extended Absence"))
                        {
                            retVal = node.SelectSingleNode("LocID").InnerText;
                            break;
                        }

                    }
                }
            }
            catch (Exception e)
            {
                Log.Instance().LogEvent(Severity.Warning, "Migrate", "Failed to retrieve locations for mailbox {0} for {1} - {2}", mailboxNo,
                        this.HostName, e.Message);
                return retVal;
            }
            return retVal;
        }

        /// <summary>
        /// Posts one message, and then each extra part file, into the target mailbox. Incoming and
        /// archived messages go to the Inbox with status "0"; every other type goes to the Outbox
        /// with status "5". The result is false when the company, the folders or the main message
        /// fail. After that, each part's result overwrites it, so the returned value is that of the
        /// last part.
        /// </summary>
        public bool MigrateMessage(string sourceMailbox, string targetMailbox, string company, string remoteMessageFile, string originalMessageFile,
            List<string> multiPartFiles, string strMessageDate, bool isPrivate, bool isUrgent, MSG_TYPE msgType, string strFrom, string strMailFrom, string recipient, string subject, string callerID,
            bool bIsLocal, bool isNew, bool isNotified, string audioFormat)
        {
            bool ret = true;
            // Quotes are removed from the recipient before AddressUtility.TrimCN, so the value
            // drops into the JSON template as plain text.
            recipient = recipient.Replace("\"", "");
            recipient = AddressUtility.TrimCN(recipient);
            
            try
            {
                if (m_olDetails.OLCompanies == null || m_olDetails.OLCompanies.Count < 1 || 
                    !m_olDetails.OLCompanies.ContainsKey(company))
                {
                    return false;
                }

                string companyId = this.OLDetails.OLCompanies[company];
                if (companyId.StartsWith("-1"))
                {
                    return false;
                }
                // The company's mailbox map is reloaded and indexed by the target number; an
                // unknown number throws KeyNotFoundException, which the catch below rethrows.
                string mailboxId = this.GetMailboxesForCompany(companyId)[targetMailbox];
                
                // For a local sender, the caller id is treated as a mailbox number: its id
                // replaces strMailFrom, and the sender's names are fetched to build strFrom.
                if (bIsLocal && !String.IsNullOrEmpty(callerID))
                {
                    strMailFrom = this.GetMailboxesForCompany(companyId)[callerID];
                    List<string> attributeList = new List<string>();
                    attributeList.Add("LastName");
                    attributeList.Add("FirstName");
                    Dictionary<string, string> attributeMap;
                    if (this.GetMailboxByID(strMailFrom, companyId, attributeList, out attributeMap))
                    {

                        string lastName = "", firstName = "";
                        attributeMap.TryGetValue("LastName", out lastName);
                        attributeMap.TryGetValue("FirstName", out firstName);
                        // With caller id "201", first name "A" and last name "B", strFrom becomes
                        // "201:A B". If the lookup fails, the strFrom passed in is kept.
                        strFrom = callerID + ":" + firstName + " " + lastName;
                    }
                    
                }

                string inboxId;
                string outboxId;
                ret = GetFolderIdForMailbox(mailboxId, out inboxId, out outboxId);
                if (!ret)
                {
                    return ret;
                }

                string taskType;
                string folderId;
                // The task type doubles as the template's Status value, and
                // CreateJsonForMessageMigration uses it to choose which date field to drop.
                if (msgType == MSG_TYPE.IncomingMessage ||  msgType == MSG_TYPE.ArchivedMessage)
                {
                    taskType = "0";
                    folderId = inboxId;
                } else
                {
                    taskType = "5";
                    folderId = outboxId;
                }

                var jsonReq = CreateJsonForMessageMigration(mailboxId, remoteMessageFile, strMessageDate, isPrivate, isUrgent, folderId,
                strFrom, strMailFrom, recipient, subject, callerID,
                bIsLocal, isNew, isNotified, audioFormat, taskType);
                ret = MigrateMessage(jsonReq);

                if (!ret)
                {
                    return ret;
                }

                if (multiPartFiles.Count > 0)
                {
                    // Part files are expected to sit in the same remote directory as the main
                    // file: "X:\dir\m1.vox" gives "X:\dir\", and with no backslash the prefix is
                    // empty and only the part's file name is used.
                    int lastIndex = remoteMessageFile.LastIndexOf(@"\");

                    string remNewMsgLoc = remoteMessageFile.Substring(0, lastIndex + 1);
                    string subject_msg_part_status = "[Part {0}] ";
                    int i = 0;
                    foreach (var multiPartFile in multiPartFiles)
                    {
                        var fileName = Path.GetFileName(multiPartFile);
                        string remoteVMFile = Path.Combine(remNewMsgLoc, fileName);
                        // Parts are numbered from zero, so the first part's subject reads "[Part
                        // 0] " followed by the original subject.
                        string subject_part = String.Format(subject_msg_part_status, i++) + subject;

                        jsonReq = "";
                        jsonReq = CreateJsonForMessageMigration(mailboxId, remoteVMFile, strMessageDate, isPrivate, isUrgent, folderId,
                        strFrom, strMailFrom, recipient, subject_part, callerID,
                        bIsLocal, isNew, isNotified, audioFormat, taskType);
                        ret = MigrateMessage(jsonReq);
                        if (!ret)
                        {
                            Log.Instance().LogEvent(Severity.Warning, "Migrate", "Attached Message {0} failed to migrate to mailbox {1} of machine {2}.",
                            Path.GetFileName(remoteVMFile), targetMailbox, this.HostName);
                        }
                        else
                        {
                            Log.Instance().LogEvent(Severity.Info, "Migrate", "Attached Message {0} sent to mailbox {1} of machine {2}.",
                            Path.GetFileName(remoteVMFile), targetMailbox, this.HostName);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Rethrowing the caught exception variable restarts the stack trace at this line.
                throw (e);
            }
            return ret;
        }

        /// <summary>
        /// Migrates a recorded name by sending GRT_NAME as the greeting name, which gives greeting
        /// type "3" and location type "-1". Unknown companies return false, and an unknown mailbox
        /// number throws.
        /// </summary>
        public bool MigrateRecordedName(string targetMailbox, string company, string remoteRecNameFile, string greetingNumber, string language, string audioFormat)
        {
            bool ret = true;

            if (m_olDetails.OLCompanies == null || m_olDetails.OLCompanies.Count < 1 || !m_olDetails.OLCompanies.ContainsKey(company))
            {
                return false;
            }

            string companyId = this.OLDetails.OLCompanies[company];
            if (companyId.StartsWith("-1"))
            {
                return false;
            }
            string mailboxID = this.GetMailboxesForCompany(companyId)[targetMailbox];

            var jsonReq = CreateJsonForGreetingMigration(mailboxID, remoteRecNameFile, GRT_NAME, greetingNumber, language, audioFormat);
            ret = MigrateGreeting(mailboxID, jsonReq);
            return ret;
        }

        /// <summary>
        /// Same flow as MigrateRecordedName but with the caller's greeting name, which chooses the
        /// greeting type, the location type and, for "Optional" names, the transformed name
        /// "CustomGreeting" plus the greeting number.
        /// </summary>
        public bool MigrateGreeting(string targetMailbox, string company, string remoteGreetingNamePath, string greetingName, string greetingNumber, string language, string audioFormat)
        {
            bool ret = true;

            if (m_olDetails.OLCompanies == null || m_olDetails.OLCompanies.Count < 1 || !m_olDetails.OLCompanies.ContainsKey(company))
            {
                return false;
            }

            string companyId = this.OLDetails.OLCompanies[company];
            if (companyId.StartsWith("-1"))
            {
                return false;
            }
            string mailboxID = this.GetMailboxesForCompany(companyId)[targetMailbox];

            var jsonReq = CreateJsonForGreetingMigration(mailboxID, remoteGreetingNamePath, greetingName, greetingNumber, language, audioFormat);
            ret = MigrateGreeting(mailboxID, jsonReq);
            return ret;
        }

        #region Mailbox details

        /// <summary>
        /// Finds the company by searching the cached mailbox maps for the id. If no loaded company
        /// holds it, the company id is null and the overload below returns false.
        /// </summary>
        public bool GetMailboxByID(string mailboxId, List<string> attributes, out Dictionary<string, string> mailboxMap)
        {
            string companyID = GetCompanyIdForMailboxId(mailboxId);
            return GetMailboxByID(mailboxId, companyID, attributes, out mailboxMap);
        }

        /// <summary>
        /// Fills mailboxMap with the ID entry plus one entry per requested attribute. It returns
        /// true only when the lookup reply has no /root/data nodes and exactly one /root element,
        /// whose child elements supply the values.
        /// </summary>
        public bool GetMailboxByID(string mailboxId, string companyId, List<string> attributes, out Dictionary<string, string> mailboxMap)
        {

            mailboxMap = new Dictionary<string, string>();
            mailboxMap.Add(ID_ATTRIBUTE, mailboxId);

            if (string.IsNullOrEmpty(companyId))
            {
                return false;
            }

            var url = string.Format(GET_MAILBOX_BY_ID_URL, m_olDetails.HostName, companyId, mailboxId);


            // Unlike UpdateMailbox, exceptions from the request or from LoadXml are not caught
            // here and reach the caller.
            string strJsonResp = m_olWebClient.LookupWebMethod(url, m_olDetails.OLJwt, "");


            var xdoc = new XmlDocument();

            xdoc.LoadXml(strJsonResp);
            XmlNodeList nodes = xdoc.SelectNodes("/root/data");
            if (nodes.Count < 1)
            {
                nodes = xdoc.SelectNodes("/root");
                if (nodes.Count != 1)
                {
                    return false;
                }
            } else
            {
                return false;
            }

            XmlNode node = nodes[0];

            // Attributes that are missing from the record are stored as empty strings, so every
            // requested key is present when the method returns true.
            foreach (string attr in attributes)
            {
                string attrVal;
                if (node[attr] != null)
                {
                    attrVal = node[attr].InnerText;
                }
                else
                {
                    attrVal = "";
                }
                mailboxMap.Add(attr, attrVal);
            }
            return true;
        }
        #endregion
        /// <summary>
        /// Passes straight through to OLDetails using the shared client.
        /// </summary>
        public void RetrieveSubscriberList()
        {
            m_olDetails.RetrieveSubscriberList(m_olWebClient);
        }

        public void ReleaseSubscriberList()
        {
            m_olDetails.ReleaseSubscriberList(m_olWebClient);
        }
        /// <summary>
        /// Returns the fixed guidance text in AAM_AUDIO_MSG, which tells the user where to find the
        /// audio format setting, rather than a format value.
        /// </summary>
        public string RetrievePrevailingAudioFormat()
        {
            return OLWebImpl.AAM_AUDIO_MSG;
        }


        /// <summary>
        /// Returns the mailbox's UserName attribute, or null when the company id starts with "-1"
        /// or the lookup fails. Both the company and the mailbox must already be in the caches, or
        /// the indexers throw.
        /// </summary>
        public string GetUserMailAddress(string mailboxNo, string company)
        {
            string companyId = m_olDetails.OLCompanies[company];
            if (companyId.StartsWith("-1"))
            {
                return null;
            }
            string mailboxId = m_olDetails.OLMailBoxes[companyId][mailboxNo];
            List<string> attbList = new List<string>();
            attbList.Add(MAILBOX_USERNAME_ATTRIBUTE);

            Dictionary<string, string> mailboxMap;
            if (!GetMailboxByID(mailboxId, companyId, attbList, out mailboxMap))
            {
                return null;
            }
            string returnVal;
            mailboxMap.TryGetValue(MAILBOX_USERNAME_ATTRIBUTE, out returnVal);
            return returnVal;
        }

        /// <summary>
        /// Searches each known company in turn for a mailbox whose username equals the address and
        /// returns the MailboxNo of the first match. When no company matches, the address itself is
        /// returned unchanged.
        /// </summary>
        public string GetUserFromMailAddress(string mailAddress)
        {
            foreach (string companyId in m_olDetails.OLCompanies.Values)
            {
                // Same template as SEARCH_MAILBOX_URL with the company id in the id slot; the
                // search text is passed to the client as a separate query string.
                var url = string.Format(@"https://{0}/ucwebapi/api/1.0/mailboxes/{1}", m_olDetails.HostName, companyId, "");
                string query = @"?search=username="  + mailAddress;
                string strJsonResp = m_olWebClient.LookupWebMethod(url, m_olDetails.OLJwt, query);
                var xdoc = new XmlDocument();

                xdoc.LoadXml(strJsonResp);
                XmlNodeList nodes = xdoc.SelectNodes("/root/data");
                if (nodes.Count >= 1)
                {
                    XmlNode node = nodes[0];
                    if (node[MAILBOX_NUMBER_ATTRIBUTE] != null)
                    {
                        return node[MAILBOX_NUMBER_ATTRIBUTE].InnerText;
                    }
                }
            }
            return mailAddress;
        }

        /// <summary>
        /// Lists every page of the mailbox's messages and collects the FileSize of each FileType
        /// "4" record that passes the date filter. The result is null for an unknown company or a
        /// failed page; a missing mailbox number throws.
        /// </summary>
        public int[] RetrieveMailboxMessageSizeList(string mailboxNo, string company, OLMailboxFilter mfilter)
        {
            try
            {
                if (m_olDetails.OLCompanies == null || m_olDetails.OLCompanies.Count < 1 || !m_olDetails.OLCompanies.ContainsKey(company))
                {
                    return null;
                }

                string companyID = this.OLDetails.OLCompanies[company];
                if (companyID.StartsWith("-1"))
                {
                    string errMsg = "Company " + company + "not found.";
                    Log.Instance().LogEvent(Severity.Warning, "Estimate", "{0}", errMsg);
                    return null;
                }

                string mailboxId = this.GetMailboxesForCompany(companyID)[mailboxNo];
                List<int> mSizeList = new List<int>();

                int mSize = 0, pageNum = 1, noOfRecords;

                do
                {
                    string strJsonResp = this.GetMessagesForMailbox(mailboxId, pageNum);
                    if (string.IsNullOrEmpty(strJsonResp) || strJsonResp == "IXMError")
                    {
                        // GetMessagesForMailbox returns exactly "IXMError" on failure, so an exact
                        // comparison is enough here.
                        return null;
                    }

                    var resDoc = new XmlDocument();
                    resDoc.LoadXml(strJsonResp);

                    // The page count includes every record, not just those of type "4", so paging
                    // continues whenever the server returns a full page of 100.
                    noOfRecords = resDoc.DocumentElement.SelectNodes("/root/data").Count;

                    var msgNodes = XDocument.Parse(strJsonResp).Elements("root").Elements("data").Where(msgs => msgs.Element(FILE_TYPE).Value.ToString() == "4");

                    foreach (var msgNode in msgNodes)
                    {

                        if (mfilter.DateTimeOff != -1)
                        {
                            string msgDate = msgNode.Element("DeliveryDate").Value.ToString();
                            // DeliveryDate is cut to its first 12 characters so that it matches
                            // the "yyyyMMddHHmm" pattern; a 14-character value loses its seconds.
                            msgDate = (msgDate.Length > 12) ? msgDate.Remove(12) : msgDate;
                            if (!string.IsNullOrEmpty(msgDate))
                            {
                                DateTime messageDate = DateTime.ParseExact(msgDate, "yyyyMMddHHmm", null);
                                // mfilter.AfterDate must use the same 12-digit pattern, or
                                // ParseExact throws a FormatException that leaves the method.
                                DateTime filterDate = DateTime.ParseExact(mfilter.AfterDate, "yyyyMMddHHmm", null);
                                if (messageDate < filterDate)
                                {
                                    continue;
                                }
                            }
                        }

                        int fileSize;
                        // Casting a missing element to string gives null, TryParse then fails, and
                        // the record is skipped without error.
                        if (int.TryParse((string)msgNode.Element(FILE_SIZE), out fileSize))
                        {
                            mSizeList.Add(fileSize);
                        }
                    }
                    pageNum++;
                } while (noOfRecords == 100);

                // Copies the collected sizes into an array of the same length, in page order.
                int[] sizeList = new int[mSizeList.Count];
                foreach (int i in mSizeList)
                {
                    sizeList[mSize] = i;
                    mSize++;
                }
                return sizeList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
		/// Retrieves the list of greeting sizes for a particular mailbox (This does not download the greeting).
		/// </summary>
		/// <param name="mailboxNo">The mailboxno.(Required to get the mailbox id)</param>
		/// <param name="company">The company where the mailbox is located (Not ID but the company name provided by reading the VDP file).</param>
        /// <param name="languageId">The language ID to be used to search the greetings.</param>
        /// <param name="mfilter">The message and greeting fetch filter.</param>
		/// <returns>returns an array containing the size of each message retrieved.</returns>
        public int[] RetrieveMailboxGreetingSizeList(string mailboxNo, string company, int languageId, OLMailboxFilter mfilter)
        {
            int[] sizeList = null;
            if (!mfilter.RetrieveGreetings && !mfilter.RetrieveRecordedName)
            {
                return null;
            }

            try
            {
                if (m_olDetails.OLCompanies == null || m_olDetails.OLCompanies.Count < 1 || !m_olDetails.OLCompanies.ContainsKey(company))
                {
                    return null;
                }

                string companyID = this.OLDetails.OLCompanies[company];
                if (companyID.StartsWith("-1"))
                {
                    string errMsg = "Company " + company + "not found.";
                    Log.Instance().LogEvent(Severity.Warning, "Estimate", "{0}", errMsg);
                    return null;
                }

                string mailboxId = this.GetMailboxesForCompany(companyID)[mailboxNo];


                string strJsonResp = this.GetGreetingsForMailbox(mailboxId, languageId);

                if (string.IsNullOrEmpty(strJsonResp) || strJsonResp == "IXMError")
                {
                    return null;
                }

                var resDoc = new XmlDocument();
                resDoc.LoadXml(strJsonResp);

                XmlNodeList nodeList = resDoc.DocumentElement.SelectNodes("/root/data");
                // The array is sized to every greeting record, but only the kinds the filter asks
                // for are written: -2 for a recorded name and -1 for any other greeting. With
                // three records (one name, two greetings) and greetings only requested, the result
                // is [-1, -1, 0].
                sizeList = new int[nodeList.Count];
                int index = 0;
                foreach (XmlNode node in nodeList)
                {
                    string grtName = node.SelectSingleNode(GRT_NAME_TAG).InnerText;
                    if (!string.IsNullOrEmpty(grtName))
                    {
                        if (grtName.Equals("name", StringComparison.CurrentCultureIgnoreCase))
                        {
                            if (mfilter.RetrieveRecordedName)
                            {
                                sizeList[index++] = -2;
                            }
                        }
                        else
                        {
                            if (mfilter.RetrieveGreetings)
                            {
                                sizeList[index++] = -1;
                            }
                        }
                    }
                }
                return sizeList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
		/// Retrieves the messages in an mailbox sent originally for a given mailbox.
		/// </summary>
        /// <param name="srcPath">remote office file system path</param>
		/// <param name="mailboxPath">The mailbox path</param>
		/// <param name="company">The company where the mailbox is located (Not ID but the company name provided by reading the VDP file).</param>
        /// <param name="timezone">The timezone offset to be used for message date stamp correction.</param>
		/// <param name="mailboxNo">The mailboxno.(Required to get the mailbox id)</param>
		/// <param name="formatFilter">The message and greeting fetch filter.</param>
		/// <returns>returns count of message retrieved</returns>
        public int RetrieveMailboxMessages(string srcPath, string mailboxPath, string company, string timezone, string mailboxNo, OLMailboxFilter formatFilter)
        {
            // The local IncomingMessage folder is created before any company check, so it exists
            // even when nothing is retrieved.
            string inboxPath = Path.Combine(Path.Combine(mailboxPath, "Messages"), "IncomingMessage");
            DirectoryInfo inboxDir = new DirectoryInfo(inboxPath);
            if (!inboxDir.Exists)
            {
                inboxDir.Create();
            }

            try
            {
                int noOfMessages = 0;
                if (m_olDetails.OLCompanies == null || m_olDetails.OLCompanies.Count < 1 || !m_olDetails.OLCompanies.ContainsKey(company))
                {
                    string errMsg = "Company data not found.";
                    Log.Instance().LogEvent(Severity.Warning, "Retrieve", errMsg);
                    return 0;
                }
                string companyID = this.OLDetails.OLCompanies[company];
                if (companyID.StartsWith("-1"))
                {
                    string errMsg = "Company " + company + "not found.";
                    Log.Instance().LogEvent(Severity.Warning, "Retrieve", "{0}", errMsg);
                    return 0;
                }
                string mailboxId = this.GetMailboxesForCompany(companyID)[mailboxNo];

                int pageNum = 1, noOfRecords; 
                do
                {
                    string strJsonResp = this.GetMessagesForMailbox(mailboxId, pageNum);
                    if (string.IsNullOrEmpty(strJsonResp) || strJsonResp.Contains("IXMError"))
                    {
                        string errMsg = "Message retrieval failed. " + (strJsonResp == null ? "" : strJsonResp) ;
                        Log.Instance().LogEvent(Severity.Warning, "Retrieve", "{0}", errMsg);
                        return 0;
                    }
                    // Message audio is read from srcPath\<company id>\Voice on the shared file
                    // path.
                    string remoteMsgDir = Path.Combine(srcPath, Path.Combine(companyID, "Voice"));
                    var xmlResp = new XmlDocument();
                    xmlResp.LoadXml(strJsonResp);
                    XmlNodeList msgs = xmlResp.DocumentElement.SelectNodes("/root/data");
                    noOfRecords = msgs.Count;
                    foreach (XmlNode msgNode in msgs)
                    {
                        // A header file is written only for messages whose audio was copied, and
                        // only those are counted.
                        if (this.SaveMessage(msgNode, remoteMsgDir, inboxPath, mailboxNo, formatFilter))
                        {
                            this.SaveMsgHeaderFile(msgNode, timezone, inboxPath, mailboxNo);
                            noOfMessages++;
                        }
                    }
                    pageNum++;
                } while (noOfRecords == 100);

                return noOfMessages;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
		/// Retrieves the greetings (and recorded name) of an mailboxno.
		/// </summary>
        /// <param name="srcPath">remote office file system path</param>
        /// <param name="mailboxPath">The mailbox path</param>
        /// <param name="languageId">The preferred language for greetings.</param>
		/// <param name="company">The company where the mailbox is located (Not ID but the company name provided by reading the VDP file).</param>
		/// <param name="mailboxNo">The mailboxno.(Required to get the mailbox id)</param>
        /// <param name="formatFilter">The message and greeting fetch filter.</param>
		/// <returns>returns count of greetings retrieved.</returns>
        public int RetrieveMailboxGreetings(string srcPath, string mailboxPath, int languageId, string company, string mailboxNo, OLMailboxFilter formatFilter)
        {
            // The local Greetings folder is created up front, even when retrieval later fails.
            string greetingpath = Path.Combine(mailboxPath, "Greetings");
            DirectoryInfo greetDir = new DirectoryInfo(greetingpath);
            if (!greetDir.Exists)
            {
                greetDir.Create();
            }

            try
            {
                if (m_olDetails.OLCompanies == null || m_olDetails.OLCompanies.Count < 1 || !m_olDetails.OLCompanies.ContainsKey(company))
                {
                    string errMsg = "Company data not found.";
                    Log.Instance().LogEvent(Severity.Warning, "Retrieve", errMsg);
                    return 0;
                }
                string companyID = this.OLDetails.OLCompanies[company];
                if (companyID.StartsWith("-1"))
                {
                    string errMsg = "Company " + company + "not found.";
                    Log.Instance().LogEvent(Severity.Warning, "Retrieve", "{0}", errMsg);
                    return 0;
                }
                string mailboxId = this.GetMailboxesForCompany(companyID)[mailboxNo];
                string strJsonResp = this.GetGreetingsForMailbox(mailboxId, languageId);
                if (string.IsNullOrEmpty(strJsonResp) || strJsonResp.Contains("IXMError"))
                {
                    string errMsg = "Greeting retrieval failed. " + (strJsonResp == null ? "" : strJsonResp);
                    Log.Instance().LogEvent(Severity.Warning, "Retrieve", "{0}", errMsg);
                    return 0;
                }
                // Greeting audio is read from srcPath\Personal\<company id>.
                string remGrtDir = Path.Combine(srcPath, Path.Combine("Personal", companyID));
                var xmlResp = new XmlDocument();
                xmlResp.LoadXml(strJsonResp);
                XmlNodeList msgs = xmlResp.DocumentElement.SelectNodes("/root/data");

                int noOfGreetings = 0;
                foreach (XmlNode node in msgs)
                {
                    string grtName = node.SelectSingleNode(GRT_NAME_TAG).InnerText;
                    if (!string.IsNullOrEmpty(grtName))
                    {
                        // A greeting named "name" in any case is the recorded name and follows the
                        // RetrieveRecordedName flag; every other named greeting follows
                        // RetrieveGreetings. Greetings with an empty name are skipped.
                        if (grtName.Equals("name", StringComparison.CurrentCultureIgnoreCase))
                        {
                            if (formatFilter.RetrieveRecordedName && this.SaveGreeting(node, remGrtDir, greetingpath, mailboxNo))
                            {
                                noOfGreetings++;
                            }
                        } else
                        {
                            if (formatFilter.RetrieveGreetings && this.SaveGreeting(node, remGrtDir, greetingpath, mailboxNo))
                            {
                                noOfGreetings++;
                            }
                        }
                    } 
                }
                return noOfGreetings;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Connection state is inferred only from whether a non-empty token is held.
        /// </summary>
        public bool ConnectedToOfficelinx
        {
            get
            {
                if (!string.IsNullOrEmpty(m_olDetails.OLJwt))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Always reports CONN_TYPE_WEB_SERVICE.
        /// </summary>
        public override string ConnectionType
        {
            get
            {
                return CONN_TYPE_WEB_SERVICE;
            }
        }

        public override string HostName
        {
            get
            {
                return m_olDetails.HostName;
            }
        }

        public bool Initialised
        {
            get
            {
                return m_bInitialised;
            }
        }

        public override string LocalHostDomain
        {
            get
            {
                return m_olDetails.LocalHostName;
            }
        }

        public override string DomainAlias
        {
            get { return m_olDetails.DomainAlias; }
        }

        public OLDetails OLDetails
        {
            get
            {
                return m_olDetails;
            }
        }
        public const int DEFAULT_TIME_DIFFERENCE = 0;

        /// <summary>
        /// The time offset that was supplied to, or read into, the current OLDetails.
        /// </summary>
        public int TimeOffsetLocalOL
        {
            get
            {
                return m_olDetails.TimeOffset;
            }
        }


        /// <summary>
        /// Always empty for this connection type.
        /// </summary>
        public string PostmasterMailbox
        {
            get
            {
                return "";
            }
        }


        public override List<string> Greetings
        {
            get
            {
                return m_Greeting;
            }
            set
            {
                m_Greeting = value;
            }
        }


        public override int CustomGreetings
        {
            get
            {
                return m_CustomGreetings;
            }
            set
            {
                m_CustomGreetings = value;
            }
        }
        #endregion
        #region Registry Maintanence
        /// <summary>
        /// WriteToRegistry and ReadFromRegistry use these value names; renaming one breaks reading
        /// back settings that are already stored.
        /// </summary>
        const string REG_SUBKEY_HOST = "HostName";
        const string REG_SUBKEY_USE_SSL = "UseSSL";
        const string REG_SUBKEY_VERIFY_CERT = "verifyCert";
        const string REG_SUBKEY_DOMAIN = "LocalHostDomain";
        const string REG_SUBKEY_DOMAIN_ALIAS = "DomainAlias";
        const string REG_SUBKEY_TIME_DIFFERENCE = "TimeDifference";
        const string REG_SUBKEY_FQDN = "FQDN";
        const string REG_SUBKEY_USERNAME = "UserName";
        const string REG_SUBKEY_WEB_ACCESS_PWD = "WebAccessPwd";

       
        /// <summary>
        /// Stores the host, the flags, the domain, the alias, the time offset, the user and the web
        /// password under regKey, then lets the base class store its own values.
        /// </summary>
        public override void WriteToRegistry(Microsoft.Win32.RegistryKey regKey)
        {
            regKey.SetValue(REG_SUBKEY_HOST, m_olDetails.HostName, Microsoft.Win32.RegistryValueKind.String);
            regKey.SetValue(REG_SUBKEY_USE_SSL, m_olDetails.UseSSL, Microsoft.Win32.RegistryValueKind.DWord);
            regKey.SetValue(REG_SUBKEY_VERIFY_CERT, m_olDetails.VerifyCert, Microsoft.Win32.RegistryValueKind.DWord);
            regKey.SetValue(REG_SUBKEY_DOMAIN, m_olDetails.LocalHostName, Microsoft.Win32.RegistryValueKind.String);
            regKey.SetValue(REG_SUBKEY_DOMAIN_ALIAS, m_olDetails.DomainAlias, Microsoft.Win32.RegistryValueKind.String);
            regKey.SetValue(REG_SUBKEY_TIME_DIFFERENCE, m_olDetails.TimeOffset, Microsoft.Win32.RegistryValueKind.DWord);
            regKey.SetValue(REG_SUBKEY_USERNAME, m_olDetails.UserName, Microsoft.Win32.RegistryValueKind.String);

            string pswd = m_olDetails.WebPassword;

            regKey.SetValue(REG_SUBKEY_WEB_ACCESS_PWD, pswd, Microsoft.Win32.RegistryValueKind.String);

            base.WriteToRegistry(regKey);

        }

        /// <summary>
        /// Rebuilds OLDetails from stored values only when both the host and the user name are
        /// non-empty; otherwise it returns false and leaves the current details and the base
        /// settings unchanged. A missing password becomes an empty string.
        /// </summary>
        public override bool ReadFromRegistry(Microsoft.Win32.RegistryKey regKey)
        {
            string hostName = (string)regKey.GetValue(REG_SUBKEY_HOST, string.Empty);
            string userName = (string)regKey.GetValue(REG_SUBKEY_USERNAME, string.Empty);
            string domainAlias, ridPswd = null;

            if (hostName != string.Empty && userName != string.Empty)
            {
                string domain = (string)regKey.GetValue(REG_SUBKEY_DOMAIN, string.Empty);
                domainAlias = (string)regKey.GetValue(REG_SUBKEY_DOMAIN_ALIAS, string.Empty);

                ridPswd = (string)regKey.GetValue(REG_SUBKEY_WEB_ACCESS_PWD);
                if (ridPswd == null)
                {
                    ridPswd = "";
                }

                // The (int) casts require these values to be stored as DWORDs; a value of another
                // kind throws InvalidCastException. Missing values default to 0, meaning false and
                // no time offset.
                bool useSSL = ((int)regKey.GetValue(REG_SUBKEY_USE_SSL, 0) != 0);
                bool verifyCert = ((int)regKey.GetValue(REG_SUBKEY_VERIFY_CERT, 0) != 0);
                int timeOff = (int)regKey.GetValue(REG_SUBKEY_TIME_DIFFERENCE, 0);

                m_olDetails = new OLDetails(hostName, domain, userName, ridPswd, useSSL, verifyCert, timeOff);
                base.ReadFromRegistry(regKey);
            }
            else
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Others
        private const string AAM_AUDIO_MSG = "The AAM audio format parameter can be\n" +
        "obtained via the web-based Galdevia Aura SMI. Select the\n" +
        "\'Advanced(Application)>Miscellaneous\' menu option.";
        /// <summary>
        /// {0} takes the host name and {1} the underlying error message.
        /// </summary>
        private const string CONN_ERROR_MSG_OL = "Could not connect to the Messaging server {0}.\n\n{1}." +
        "Ensure that System connection settings are correct.";
        public const string CONN_TYPE_WEB_SERVICE = "Web Service";
        #endregion
        /// <summary>
        /// Posts one message body to the migrate endpoint. An empty, null or error reply gives
        /// false, and an error reply is also logged. Exceptions from the client are rethrown.
        /// </summary>
        private bool MigrateMessage(string strJsonReq)
        {
            bool ret = true;
            string strJsonResp = "";

            var url = string.Format(MIGRATE_MESSAGE_URL, m_olDetails.HostName);
            try
            {
                strJsonResp = m_olWebClient.MigrateWebMethod(url, m_olDetails.OLJwt, strJsonReq);
                if (strJsonResp == null || strJsonResp == "" || strJsonResp.Contains("IXMError"))
                {
                    ret = false;
                    if (strJsonResp.Contains("IXMError"))
                    {
                        Log.Instance().LogEvent(Severity.Warning, "Migrate-Error reason", "{0}", strJsonResp);
                    }
                }
            }
            catch (Exception e)
            {
                ret = false;
                throw (e);
            }
            return ret;
        }

        /// <summary>
        /// Same contract as the private MigrateMessage, but posts to the greeting migrate URL for
        /// the given mailbox id.
        /// </summary>
        private bool MigrateGreeting(string mailboxId, string strJsonReq)
        {
            bool ret = true;
            string strJsonResp = "";

            var url = string.Format(MIGRATE_GREETING_URL, m_olDetails.HostName, mailboxId);
            try
            {
                strJsonResp = m_olWebClient.MigrateWebMethod(url, m_olDetails.OLJwt, strJsonReq);
                if (strJsonResp == null || strJsonResp == "" || strJsonResp.Contains("IXMError"))
                {
                    ret = false;
                    if (strJsonResp.Contains("IXMError"))
                    {
                        Log.Instance().LogEvent(Severity.Warning, "Migrate-Error reason", "{0}", strJsonResp);
                    }
                }
            }
            catch (Exception e)
            {
                ret = false;
                throw (e);
            }
            return ret;
        }

        /// <summary>
        /// Reads the mailbox's folder list and returns the ids of the folders named exactly "Inbox"
        /// and "Outbox". A missing folder leaves its id empty while the result can still be true.
        /// An error reply or a parse failure gives false.
        /// </summary>
        private bool GetFolderIdForMailbox(string mailboxId, out string inboxId, out string outboxId)
        {
            inboxId = outboxId = "";
            bool ret = true;
            try
            {
                var url = string.Format(GET_FOLDER_ID_URL, m_olDetails.HostName, mailboxId);
                string strJsonResp = m_olWebClient.LookupWebMethod(url, m_olDetails.OLJwt, "");
                
                if (strJsonResp == null || strJsonResp == "" || strJsonResp.Contains("IXMError"))
                {
                    ret = false;
                    Log.Instance().LogEvent(Severity.Warning, "Migrate", "Message migration cannot process as folder data not found");
                    if (strJsonResp.Contains("IXMError"))
                    {
                        Log.Instance().LogEvent(Severity.Warning, "Migrate-Error reason", "{0}", strJsonResp);
                    }
                }
                var xdoc = new XmlDocument();
                xdoc.LoadXml(strJsonResp);
                XmlNodeList nodes = xdoc.DocumentElement.SelectNodes("/root/data");
                foreach (XmlNode node in nodes)
                {
                    var folderName = node.SelectSingleNode("Name").InnerText;
                    var folderId = node.SelectSingleNode("ID").InnerText;
                    if (folderName == INBOX)
                    {
                        inboxId = folderId;
                    }
                    if (folderName == OUTBOX)
                    {
                        outboxId = folderId;
                    }
                }
            }
            catch (Exception)
            {
                ret = false;
                // The two placeholders are filled with empty strings, so this message carries no
                // mailbox numbers.
                Log.Instance().LogEvent(Severity.Warning, "Migrate", "Message migration for mailbox {0} to mailbox {1} cannot process as folder data not found", "", "");
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Returns one page of the message list as XML text, or the literal string "IXMError" after
        /// logging any failure, so callers can test for that one string.
        /// </summary>
        private string GetMessagesForMailbox(string mailboxId, int pageNum = 1)
        {
            try
            {
                // The endpoint version is probed again on every page request, which costs one
                // extra request per page.
                var url = string.Format(WhichGetMessageMethod(), m_olDetails.HostName, mailboxId, pageNum);
                string strJsonResp = m_olWebClient.LookupWebMethod(url, m_olDetails.OLJwt, "");
                if (strJsonResp == null || strJsonResp == "" || strJsonResp.Contains("IXMError"))
                {
                    Log.Instance().LogEvent(Severity.Warning, "Migrate", "Read Messages failed for - {0}", mailboxId);
                    if (strJsonResp.Contains("IXMError"))
                    {
                        Log.Instance().LogEvent(Severity.Warning, "Migrate-Error reason", "{0}", strJsonResp);
                    }
                }
                else
                {
                    return strJsonResp;
                }
            }
            catch (Exception e)
            {
                Log.Instance().LogEvent(Severity.Warning, "Migrate", "Retrieve Messages information failed for mailbox {0} - {1}", mailboxId, e.Message);
            }
            return "IXMError";
        }

        /// <summary>
        /// Sends a request to the old message-list path with a fixed probe mailbox id and a
        /// placeholder token. A reply containing "(401) Unauthorized" means the old path exists and
        /// is used; any other reply selects the new path.
        /// </summary>
        private string WhichGetMessageMethod()
        {
            var url = string.Format(GET_MESSAGES_BY_MAILBOX_OLD, m_olDetails.HostName, "12345", "1");
            string resp = m_olWebClient.LookupWebMethod(url, "dummy00000JWT11111", "");
            if (resp.Contains("(401) Unauthorized"))
            {
                return GET_MESSAGES_BY_MAILBOX_OLD;
            }
            
            return GET_MESSAGES_BY_MAILBOX_NEW;
        }

        /// <summary>
        /// Same contract as GetMessagesForMailbox: the greeting list as XML text, or "IXMError"
        /// after logging. The language id defaults to 1.
        /// </summary>
        private string GetGreetingsForMailbox(string mailboxId, int languageId = 1)
        {
            try
            {
                var url = string.Format(GET_GREETINGS_BY_MAILBOX, m_olDetails.HostName, mailboxId, Convert.ToString(languageId));
                string strJsonResp = m_olWebClient.LookupWebMethod(url, m_olDetails.OLJwt, "");
                if (strJsonResp == null || strJsonResp == "" || strJsonResp.Contains("IXMError"))
                {
                    Log.Instance().LogEvent(Severity.Warning, "Migrate", "Read Greetings failed for - {0}", mailboxId);
                    if (strJsonResp.Contains("IXMError"))
                    {
                        Log.Instance().LogEvent(Severity.Warning, "Migrate-Error reason", "{0}", strJsonResp);
                    }
                }
                else
                {
                    return strJsonResp;
                }
            }
            catch (Exception e)
            {
                Log.Instance().LogEvent(Severity.Warning, "Migrate", "Retrieve Greetings information failed for mailbox {0} - {1}", mailboxId, e.Message);
            }
            return "IXMError";
        }

        /// <summary>
        /// Copies one message's .vox file from the remote folder to the local folder, overwriting
        /// any earlier copy. It returns false when the record has no FileName, falls before the
        /// filter date, is not FileType "4", has no source file, or either path resolves outside
        /// its folder.
        /// </summary>
        private bool SaveMessage(XmlNode msgNode, string srcPath, string targetPath, string mailboxNo, OLMailboxFilter filter)
        {

            var fileName = msgNode.SelectSingleNode(FILE_NAME).InnerText;
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            var msgType = msgNode.SelectSingleNode(FILE_TYPE).InnerText;

            if (filter.DateTimeOff != -1)
            {
                string msgDate = msgNode.SelectSingleNode("DeliveryDate").InnerText;
                msgDate = (msgDate.Length > 12) ? msgDate.Remove(12) : msgDate;
                if (!string.IsNullOrEmpty(msgDate))
                {
                    DateTime messageDate = DateTime.ParseExact(msgDate, "yyyyMMddHHmm", null);
                    DateTime filterDate = DateTime.ParseExact(filter.AfterDate, "yyyyMMddHHmm", null);
                    if (messageDate < filterDate)
                    {
                        Log.Instance().LogEvent(Severity.Info, "Retrieve", "Message {0} filtered.", fileName);
                        return false;
                    }
                }
            }

            string sourceMsgFile = Path.Combine(srcPath, fileName + ".vox");
            if (msgType == "4" && File.Exists(sourceMsgFile))
            {
                string targetMsgfile = Path.Combine(targetPath, fileName + ".vox");
                // Both paths are checked so that a FileName containing ".." or a rooted path
                // cannot read or write outside the two folders.
                if (!IsWithinFolder(srcPath, sourceMsgFile) || !IsWithinFolder(targetPath, targetMsgfile))
                {
                    return false;
                }
                File.Copy(sourceMsgFile, targetMsgfile, true);
                string logmsg = "Message {0} retrieved for mailbox {1}.";
                Log.Instance().LogEvent(Severity.Info, "Retrieve", logmsg, fileName, mailboxNo);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes &lt;FileName&gt;Header.am.txt beside the message: a MessageId line, the
        /// HEADER_FIELDS that are present, then from and to lines built from the Addresses
        /// elements. Returns false only when the FileName is empty or the path leaves the folder.
        /// </summary>
        private bool SaveMsgHeaderFile(XmlNode msgNode, string timezone, string targetPath, string mailboxNo)
        {
            var fileName = msgNode.SelectSingleNode(FILE_NAME).InnerText;
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }
            string headerPath = Path.Combine(targetPath, fileName + "Header.am.txt");
            if (!IsWithinFolder(targetPath, headerPath))
            {
                return false;
            }
            // File.CreateText overwrites any earlier header file of the same name.
            var headerFile = File.CreateText(headerPath);
            headerFile.WriteLine(pairTemplate, "MessageId", fileName);

            foreach (string hField in HEADER_FIELDS)
            {
                string hfieldXML = string.Format("<{0}>", hField);
                // A field counts as present only when its opening tag appears in the record's
                // inner XML.
                if (msgNode.InnerXml.Contains(hfieldXML))
                {
                    var fieldValue = msgNode.SelectSingleNode(hField).InnerText;
                    if (hField.ToLower().Contains("date") && !string.IsNullOrEmpty(fieldValue))
                    {
                        // A 12-digit value such as yyyyMMddHHmm is padded to 14 digits with "00"
                        // seconds, so every substring below stays in range; parts that fail to
                        // parse become 0.
                        string dateString = fieldValue.PadRight(14, '0');

                        int year; int.TryParse(dateString.Substring(0, 4), out year);
                        int month; int.TryParse(dateString.Substring(4, 2), out month);
                        int day; int.TryParse(dateString.Substring(6, 2), out day);
                        int hour; int.TryParse(dateString.Substring(8, 2), out hour);
                        int min; int.TryParse(dateString.Substring(10, 2), out min);
                        int secs; int.TryParse(dateString.Substring(12, 2), out secs);
                        DateTime tempDate = new DateTime(year, month, day, hour, min, secs);

                        // The culture is switched to invariant so that day and month names are
                        // always English, then restored right after formatting.
                        var prevCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                        System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;


                        dateString = tempDate.ToString("ddd, dd MMM yyyy HH:mm:ss ");

                        System.Threading.Thread.CurrentThread.CurrentCulture = prevCulture;

                        var dtz = timezone;
                        // The colon is removed from the zone offset, so "+05:30" is appended as
                        // "+0530" after the formatted date and its trailing space.
                        dtz = dtz.Replace(":", "");

                        fieldValue = string.IsNullOrEmpty(dateString) ? fieldValue : dateString + dtz;
                    } 
                    headerFile.WriteLine(pairTemplate, hField, fieldValue);
                }
            }

            bool blankFlag = true;

            // MsgAddrCateg "0" is the sender and "1" the recipient. MsgAddrType "1" is a mailbox
            // id to look up; "5" is written as given.
            foreach (XmlNode addrNode in msgNode.SelectNodes("Addresses"))
            {
                var addrType = addrNode.SelectSingleNode("MsgAddrType").InnerText;
                var messageAddress = addrNode.SelectSingleNode("MsgAddress").InnerText;

                var msgAddrCateg = addrNode.SelectSingleNode("MsgAddrCateg").InnerText;
                string mailBoxNum = "", uName = "", lastName = "", firstName = "";
                
                //msgaddrCateg=1 To, 0=From

                if (addrType == "1")
                {
                    var fgAttrbList = new List<string>();
                    fgAttrbList.Add(MAILBOX_NUMBER_ATTRIBUTE);
                    fgAttrbList.Add("UserName");
                    fgAttrbList.Add("LastName");
                    fgAttrbList.Add("FirstName");

                    Dictionary<string, string> mboxMap;

                    // This overload finds the company from the cached mailbox maps, so a sender
                    // whose company's mailboxes were never loaded falls through to the display
                    // name branch.
                    if (GetMailboxByID(messageAddress, fgAttrbList, out mboxMap))
                    {
                        mboxMap.TryGetValue(MAILBOX_NUMBER_ATTRIBUTE, out mailBoxNum);
                        mboxMap.TryGetValue(MAILBOX_USERNAME_ATTRIBUTE, out uName);
                        mboxMap.TryGetValue("LastName", out lastName);
                        mboxMap.TryGetValue("FirstName", out firstName);

                        if (msgAddrCateg == "0")
                        {
                            headerFile.WriteLine(pairTemplate, X_AV_FROM_SUBSCRIBER, mailBoxNum);
                            // Local addresses are written as "Last First" <username>, with the
                            // last name first.
                            var email = @"""" + lastName + @" " + firstName + @""" <" + uName + ">";
                            headerFile.WriteLine(pairTemplate, "from", email);
                            blankFlag = false;
                            continue;
                        }
                        else if (msgAddrCateg == "1")
                        {
                            var email = @"""" + lastName + @" " + firstName + @""" <" + uName + ">";
                            headerFile.WriteLine(pairTemplate, "to", email);
                            blankFlag = false;
                            continue;
                        }
                    }
                    else
                    {
                        // When the lookup fails, the display name is written instead, and the
                        // sender's subscriber number is left empty.
                        var dispName = addrNode.SelectSingleNode("MsgAddrDispName").InnerText;
                        if (msgAddrCateg == "0")
                        {
                            headerFile.WriteLine(pairTemplate, X_AV_FROM_SUBSCRIBER, "");
                            string email = dispName;
                            headerFile.WriteLine(pairTemplate, "from", email);
                            blankFlag = false;
                            continue;
                        }
                        else if (msgAddrCateg == "1")
                        {
                            string email = dispName;
                            headerFile.WriteLine(pairTemplate, "to", email);
                            blankFlag = false;
                            continue;
                        }
                    }
                } 
                else if (addrType == "5") //message coming from external source
                {
                    if (msgAddrCateg == "0")
                    {
                        headerFile.WriteLine(pairTemplate, X_AV_FROM_SUBSCRIBER, "");
                        string email = messageAddress;
                        headerFile.WriteLine(pairTemplate, "from", email);
                        blankFlag = false;
                        continue;
                    }
                    else if (msgAddrCateg == "1")
                    {
                        string email = messageAddress;
                        headerFile.WriteLine(pairTemplate, "to", email);
                        blankFlag = false;
                        continue;
                    }
                }

                // When the first address that writes nothing is reached before any address has
                // written a line, a blank subscriber line and blank from and to lines are written
                // once. A message with no Addresses gets no from or to lines.
                if (blankFlag)
                {
                    headerFile.WriteLine(pairTemplate, X_AV_FROM_SUBSCRIBER, "");
                    headerFile.WriteLine(pairTemplate, "from", "");
                    headerFile.WriteLine(pairTemplate, "to", "");
                    blankFlag = false;
                }
            }
            headerFile.Flush();
            headerFile.Close();
            return true;
        }

        /// <summary>
        /// Copies one greeting's .vox file to the local Greetings folder, naming the copy after
        /// GreetingName rather than the remote file name, so two records with the same name end up
        /// in one file. Returns false for an empty file name, a missing source or a path that
        /// leaves its folder.
        /// </summary>
        private bool SaveGreeting(XmlNode msgNode, string srcPath, string targetPath, string mailboxNo)
        {
            var fileName = msgNode.SelectSingleNode(GRT_FILE_NAME).InnerText;
            var greetingName = msgNode.SelectSingleNode(GRT_NAME_TAG).InnerText;
            var greetingType = msgNode.SelectSingleNode(GRT_TYPE).InnerText;

            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            string sourceMsgFile = Path.Combine(srcPath, fileName + ".vox");
            if (File.Exists(sourceMsgFile))
            {
                string targetMsgfile = Path.Combine(targetPath, greetingName + ".vox");
                if (!IsWithinFolder(srcPath, sourceMsgFile) || !IsWithinFolder(targetPath, targetMsgfile))
                {
                    return false;
                }
                File.Copy(sourceMsgFile, targetMsgfile, true);
                string logmsg = (!string.IsNullOrEmpty(greetingName) && greetingName.ToLower().Equals("name") ? "Recorded name" : "Greeting") + " '{0}' retrieved for mailbox {1}.";
                Log.Instance().LogEvent(Severity.Info, "Retrieve", logmsg, greetingName, mailboxNo);
                return true;
            }

            return false;
        }


        /// <summary>
        /// Resolves both paths and checks that the path lies under the folder, ignoring case. The
        /// folder "C:\a" becomes "C:\a\", so "C:\a\b.vox" passes and "C:\ab\x.vox" fails; an empty
        /// folder means the current directory.
        /// </summary>
        private static bool IsWithinFolder(string folder, string path)
        {
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Fills the greeting template by replacing its placeholder words. An "Optional" greeting
        /// with number "3" is sent as "CustomGreeting3"; any other name is sent unchanged.
        /// </summary>
        private string CreateJsonForGreetingMigration(string mailboxId, string remoteGreetingFile, string greetingName, string greetingNumber, string language, string audioFormat)
        {
            string greetingType = GetGreetingType(greetingName);
            string locationType = GetLocationType(greetingName);
            string greetingTranSfrmName = "";
            if (greetingName.Contains("Optional"))
            {
                greetingTranSfrmName = "CustomGreeting" + greetingNumber;
            }
            else
            {
                greetingTranSfrmName = greetingName;
            }
            string jsonGrtInput = getInputDataForGreeting();
            // Backslashes are doubled so the path stays a valid JSON string, so "a\b" becomes
            // "a\\b".
            remoteGreetingFile = remoteGreetingFile.Replace("\\", "\\\\");
            // Chooses format code "8" when the audio format equals Config.AUDIO_FORMATS[1], and
            // "40" for every other value.
            string formatType = audioFormat.Equals(Config.AUDIO_FORMATS[1]) ? "8" : "40";
            return jsonGrtInput.Replace("audioFormat", formatType).Replace("locationtype", locationType)
            .Replace("folderPath", remoteGreetingFile).Replace("mailboxid", mailboxId).Replace("greetingnumber", greetingNumber)
            .Replace("greetingname", greetingTranSfrmName).Replace("greetingtype", greetingType).Replace("languageid", language);
        }

        /// <summary>
        /// Maps a greeting name to a type code: any name containing "Location" gives "4", one
        /// containing "Optional" or "Custom" gives "10", and exact names map as listed. An unknown
        /// name gives an empty string, which then leaves the GreetingType value empty in the
        /// request.
        /// </summary>
        private string GetGreetingType(string greetingName)
        {
            string type = "";
            if (greetingName.Contains("Location"))
            {
                type = "4";
            }
            else if (greetingName.Contains("Optional") || greetingName.Contains("Custom"))
            {
                type = "10";
            }
            else
            {
                switch (greetingName)
                {
                    case "Name":
                        type = "3";
                        break;
                    case "External Busy":
                    case "Busy":
                        type = "2";
                        break;
                    case "Internal Busy":
                    case "Busy Internal":
                        type = "6";
                        break;
                    case "External Personal":
                    case "Personal":
                        type = "1";
                        break;
                    case "Internal Personal":
                    case "Personal Internal":
                        type = "5";
                        break;
                    case "External Unavailable":
                    case "Unavailable":
                        type = "7";
                        break;
                    case "Internal Unavailable":
                    case "Unavailable Internal":
                        type = "8";
                        break;
                    default:
                        break;
                }
            }
            return type;
        }

        /// <summary>
        /// Only the exact "Location (...)" names get codes "0" to "9"; every other name, including
        /// non-location greetings, gets "-1".
        /// </summary>
        private string GetLocationType(string greetingName)
        {
            string type = "";
            switch (greetingName)
            {
                case "Location (In Office)":
                    type = "0";
                    break;
                case "Location (At Lunch)":
                    type = "1";
                    break;
                case "Location (At Home)":
                    type = "2";
                    break;
                case "Location (Meeting)":
                    type = "3";
                    break;
                case "Location (Away On Business)":
                    type = "4";
                    break;
                case "Location (Vacation)":
                    type = "5";
                    break;
                case "Location (Extended Absence)":
                    type = "6";
                    break;
                case "Location (Temporary Location)":
                    type = "7";
                    break;
                case "Location (Mobile)":
                    type = "8";
                    break;
                case "Location (Remote Office)":
                    type = "9";
                    break;
                default:
                    type = "-1";
                    break;
            }
            return type;
        }

        /// <summary>
        /// Builds a flat JSON object of string pairs: {"A":"1","B":"2"}. The last comma is trimmed,
        /// and an empty map gives "{}".
        /// </summary>
        private string CreateJsonForUpdateMailbox(Dictionary<string, string> map)
        {
            string strJson = "{";
            string converter = @"""{0}"":""{1}"",";
            foreach (KeyValuePair<string, string> kvPair in map)
            {
                strJson += string.Format(converter, kvPair.Key, kvPair.Value);
            }
            strJson = strJson.TrimEnd(',');
            strJson += "}";
            return strJson;
        }

        /// <summary>
        /// Fills the message template by replacing placeholder words in a fixed order. Quotes in
        /// the caller id and in both sender values are escaped, and backslashes in the subject are
        /// removed.
        /// </summary>
        private string CreateJsonForMessageMigration(string mailboxId, string remoteMessageFile, string strMessageDate, bool isPrivate, bool isUrgent, string folderId,
            string strFrom, string strMailFrom, string recipient, string subject, string callerID,
            bool bIsLocal, bool isNew, bool isNotified, string audioFormat,
            string msgStatus = "0")
        {
            string jsonMsgInput = getInputDataForMessage();
            remoteMessageFile = remoteMessageFile.Replace("\\", "\\\\");
            string formatType = audioFormat.Equals(Config.AUDIO_FORMATS[1]) ? "8" : "40";
            jsonMsgInput = jsonMsgInput.Replace("audioFormat", formatType);
            jsonMsgInput = jsonMsgInput.Replace("folderPath", remoteMessageFile);
            jsonMsgInput = jsonMsgInput.Replace("folderid", folderId);
            jsonMsgInput = jsonMsgInput.Replace("filetype", "4");
            jsonMsgInput = jsonMsgInput.Replace("strUrgent", isUrgent ? "true" : "false");
            jsonMsgInput = jsonMsgInput.Replace("strRead", isNew ? "false" : "true");
            jsonMsgInput = jsonMsgInput.Replace("strPrivate", isPrivate ? "true" : "false");
            // A null caller id becomes an empty string before its quotes are escaped.
            callerID = (callerID ?? "").Replace(@"""", @"\""");
            jsonMsgInput = jsonMsgInput.Replace("strCallerId", callerID);
            jsonMsgInput = jsonMsgInput.Replace("mailboxid", mailboxId);
            subject = subject.Replace(@"\", "");
            jsonMsgInput = jsonMsgInput.Replace("strSubj", subject);
            jsonMsgInput = jsonMsgInput.Replace("strStatusType", msgStatus); //0 means new message else 5 which means its stored in outbox in OL
            jsonMsgInput = jsonMsgInput.Replace("strOLDeliveryDate", strMessageDate);
            strMailFrom = strMailFrom.Replace(@"""", @"\""");
            jsonMsgInput = jsonMsgInput.Replace("strFromIdJson", strMailFrom);
            strFrom = strFrom.Replace(@"""", @"\""");
            jsonMsgInput = jsonMsgInput.Replace("strFromJson", strFrom);
            // Sender address type "1" marks a local mailbox and "5" an external address, the same
            // codes SaveMsgHeaderFile reads back.
            jsonMsgInput = jsonMsgInput.Replace("strFromMsgAddrType", bIsLocal ? "1" : "5");
            jsonMsgInput = jsonMsgInput.Replace("strToJson", recipient);
            // The date placeholder is already replaced at this point, so the removal matches the
            // pair holding the real date. Status "0" drops DeliveryDate and keeps DateTimeCreated;
            // any other status drops DateTimeCreated.
            if (msgStatus == "0")
            {
                jsonMsgInput = jsonMsgInput.Replace(@"""DeliveryDate"":""" + strMessageDate + @""",", "");
            }
            else
            {
                jsonMsgInput = jsonMsgInput.Replace(@"""DateTimeCreated"":""" + strMessageDate + @""",", "");

            }

            return jsonMsgInput;
        }
        /// <summary>
        /// Unquoted placeholders (locationtype, audioFormat, languageid, mailboxid, greetingnumber,
        /// greetingtype) are meant to become bare numbers, and quoted ones become strings.
        /// </summary>
        private string getInputDataForGreeting()
        {
            return @"{"
                 + @"""LocationType"":locationtype,"
                 + @"""Format"":audioFormat,"
                 + @"""FullPath"":""folderPath"","
                 + @"""Greeting"":{"
                 + @"""LanguageID"":languageid,"
                 + @"""MailboxID"":mailboxid,"
                 + @"""GreetingNumber"":greetingnumber,"
                 + @"""GreetingName"":""greetingname"","
                 + @"""GreetingType"":greetingtype,"
                 + @"},"
                 + @"}";
        }
        /// <summary>
        /// The first address is the recipient mailbox, category 1 and type 1, and the second is the
        /// sender, category 0. Both date fields start with the same placeholder, and one of them is
        /// removed later.
        /// </summary>
        private string getInputDataForMessage()
        {
            return @"{"
                    + @"""Format"":audioFormat,"
                    + @"""FullPath"":""folderPath"","
                    + @"""Message"":{"
                    + @"""FolderId"":folderid,"
                    + @"""FileType"":filetype,"
                    + @"""Urgent"":strUrgent,"
                    + @"""Subject"":""strSubj"","
                    + @"""Status"":strStatusType,"
                    + @"""Read"":strRead,"
                    + @"""Private"":strPrivate,"
                    + @"""CallerIDNumber"":""strCallerId"","
                    + @"""DeliveryDate"":""strOLDeliveryDate"","
                    + @"""DateTimeCreated"":""strOLDeliveryDate"","
                    + @"""Addresses"":["
                    + @"{""MsgAddress"":""mailboxid"","
                    + @"""MsgAddrType"":1,"
                    + @"""MsgAddrCateg"":1,"
                    + @"""MsgAddrDispName"":""strToJson""},"
                    + @"{""MsgAddress"":""strFromIdJson"","
                    + @"""MsgAddrType"":strFromMsgAddrType,"
                    + @"""MsgAddrCateg"":0,"
                    + @"""MsgAddrDispName"":""strFromJson""}"
                    + @"]"
                    + @"}"
                    + @"}";
        }
        /// <summary>
        /// Returns the first company whose cached mailbox map has the id as a value, or null when
        /// no loaded map holds it.
        /// </summary>
        private string GetCompanyIdForMailboxId(string id)
        {
            foreach (KeyValuePair<string, Dictionary<string, string>> olMailBox in m_olDetails.OLMailBoxes)
            {
                string companyId = olMailBox.Key;
                Dictionary<string, string> mBoxMap = olMailBox.Value;

                if (mBoxMap.ContainsValue(id))
                {
                    return companyId;
                }
            }
            return null;
        }
    }
}
