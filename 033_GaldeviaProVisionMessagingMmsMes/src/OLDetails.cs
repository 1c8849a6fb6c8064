/*
 * Holds the login settings for a web messaging host, the session token returned by login, and two
 * caches filled from the host's XML responses. One cache maps company names to ids; the other maps
 * each company id to its mailbox numbers and mailbox ids. ConnectAndGetJWT logs in and stores the
 * token, which later requests send, and the other calls log in again when the token is empty.
 * RetrieveSubscriberList loads companies once, then pages through each company's mailboxes.
 * DisconnectFromOL logs out and empties the token, and ReleaseSubscriberList drops the mailbox
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Galdevia.ProVision.OLWebServiceClient;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
	//========================================================================
	//--------------------------------- OL DETAILS --------------------------------
	public class OLDetails
	{
		//--------------------------------- MEMBERS -----------------------------
		private int			m_timeOffset;
		/// <summary>
		/// Starts empty, then the constructor sets it to the same domain name as m_localHostDomain.
		/// </summary>
		private string		m_domainAlias = string.Empty;
		private string		m_strHost;
		private string		m_strWebPassword;
		private string		m_strUserName;
		private bool		m_bUseSSL;
		private bool		m_bVerifyCert;
		private string		m_localHostDomain;
		private string		m_olVersion;
		/// <summary>
		/// Whatever the login call returned; an empty or null value means not logged in and
		/// triggers a fresh login before requests.
		/// </summary>
		private string		m_olJwt;

		/// <summary>
		/// Company name to company id; a failed load leaves a placeholder entry whose id is "-1".
		/// </summary>
		private Dictionary<string, string> m_companies;
		/// <summary>
		/// Company id to a map of mailbox number to mailbox id; null until the first company is
		/// loaded, and again after release or a failed page.
		/// </summary>
		private Dictionary<string, Dictionary<string, string>> m_mailboxes;
		
		//--------------------------------- CONSTANTS -----------------------------
		private const string OL_DEFAULT_VERSION = "10.7";
		private const string LOGIN_URL = "https://{0}/ucwebapi/api/1.0/login/native";
		private const string LOGOUT_URL = "https://{0}/ucwebapi/api/1.0/logout";
		private const string GET_COMPANY_URL = "https://{0}/ucwebapi/api/1.0/companies?";
		/// <summary>
		/// {0} is the host, {1} the company id and {2} the page number; the fixed size=100 must
		/// match the 100 used in the paging test of RetrieveMailboxesByCompany.
		/// </summary>
		private const string GET_MAILBOX_URL = "https://{0}/ucwebapi/api/1.0/mailboxes/{1}?page={2}&size=100";
		private const string GET_MAILBOX_BY_ID_URL = "https://{0}/ucwebapi/api/1.0/companies/{1}/users/{2}";
		
		//--------------------------------- XML ATTRIBUTES "ADMIN SYNTAX" ------------------------
		private const string ID_ATTRIBUTE = "ID";
		private const string NAME_ATTRIBUTE = "Name";
		private const string MAILBOX_NUMBER_ATTRIBUTE = "MailboxNo";

		//--------------------------------------------------------------------
		public OLDetails(string host, string domainName, string userName, string webPswd, bool useSSL, bool verifyCert, int timeOffset)
		{
			m_strHost = host;
			m_localHostDomain = domainName;
			m_domainAlias = domainName;
			m_strUserName = userName;
			m_strWebPassword = webPswd;
			m_bUseSSL = useSSL;
			m_bVerifyCert = verifyCert;
			m_timeOffset = timeOffset;
		}
		//-------------------------------- PUBLIC METHODS ------------------------------
		//--------------------------------------------------------------------
		public void GetOLDetails(OLWebClient olWebClient)
		{
			if (string.IsNullOrEmpty(OLJwt))
			{
				ConnectAndGetJWT(olWebClient);
			}
			// The version is set from the constant, not read from the host.
			m_olVersion = OL_DEFAULT_VERSION;
		}
		//--------------------------------------------------------------------
		public void RetrieveCompanies(OLWebClient olWebClient)
		{
			// Companies are fetched once: a non-empty cache returns at once, and the placeholder
			// added on failure also counts as non-empty.
			if (m_companies != null && m_companies.Count > 0)
				return;

			try
			{
				m_companies = new Dictionary<string, string>();
				if (string.IsNullOrEmpty(OLJwt))
				{
					ConnectAndGetJWT(olWebClient);
				}

				string getCompanyUrl = string.Format(GET_COMPANY_URL, m_strHost);

				var companyListXml = olWebClient.LookupWebMethod(getCompanyUrl, m_olJwt, "");

				XmlDocument doc = new XmlDocument();
				doc.LoadXml(companyListXml);

				// Each /root/data element must have ID and Name children; a missing child or a
				// repeated company name throws and lands in the catch.
				foreach (XmlNode node in doc.SelectNodes("/root/data"))
				{
					string companyId = node[ID_ATTRIBUTE].InnerText;
					string companyName = node[NAME_ATTRIBUTE].InnerText;
					m_companies.Add(companyName, companyId);
				}
			}
			catch (Exception e)
			{
				// The "-1" id lets RetrieveSubscriberList skip this entry.
				m_companies.Add("ProVision_Bad_Comapny" + HostName, "-1");
				throw new Exception("Error occured while retrieving Company data : " + e.Message);
			}
		}
		//--------------------------------------------------------------------
		public void RetrieveSubscriberList(OLWebClient olWebClient)
		{
			if (olWebClient == null || string.IsNullOrEmpty(OLJwt))
			{
				throw new Exception("Retrieve Subscriber List : Not logged into the Messaging server.");
			}
			// Clearing the mailbox cache forces every company to be fetched again, since
			// RetrieveMailboxesByCompany skips companies already cached; the company cache is
			// kept.
			if (m_mailboxes != null)
				m_mailboxes.Clear();

			try
			{
				RetrieveCompanies(olWebClient);
				if (m_companies == null || m_companies.Count == 0)
				{
					return;
				}

				foreach (var company in m_companies)
				{
					var companyId = company.Value;
					// Skips the placeholder added after a failed company load.
					if (!companyId.StartsWith("-1"))
					{
						RetrieveMailboxesByCompany(olWebClient, companyId);
					}
				}
			}
			catch (Exception e)
			{
				throw new Exception("Failed to retrieved Subscribers - " + e.Message);
			}
		}
		//--------------------------------------------------------------------
		public void RetrieveMailboxesByCompany(OLWebClient olWebClient, string companyId)
		{
			if (m_mailboxes != null && m_mailboxes.ContainsKey(companyId))
				return;

			int pageIndex = 1;
			bool hasMoreItems = true;
			try
			{
				if (string.IsNullOrEmpty(OLJwt))
				{
					ConnectAndGetJWT(olWebClient);
				}
				if (m_mailboxes == null)
					m_mailboxes = new Dictionary<string, Dictionary<string, string>>();

				Dictionary<string, string> mailboxesbyCompany = new Dictionary<string, string>();

				while (hasMoreItems)
				{
					var getMailBoxUrl = string.Format(GET_MAILBOX_URL, m_strHost, companyId, pageIndex.ToString());
					var mbListXml = olWebClient.LookupWebMethod(getMailBoxUrl, m_olJwt, "");

					XmlDocument doc = new XmlDocument();
					doc.LoadXml(mbListXml);

					foreach (XmlNode node in doc.SelectNodes("/root/data"))
					{
						string mbId = node[ID_ATTRIBUTE].InnerText;
						string mbNumber = node[MAILBOX_NUMBER_ATTRIBUTE].InnerText;
						if (mailboxesbyCompany.ContainsKey(mbNumber))
						{
							throw new Exception("Duplicate mailbox number found : " + mbNumber);
						}
						mailboxesbyCompany.Add(mbNumber, mbId);
					}

					// A short page ends the loop. With 100 then 37 items, the count is 100 after
					// page 1, which is not below 100, so page 2 is fetched; 137 is below 200, so
					// it stops.
					if (mailboxesbyCompany.Count < (100 * pageIndex))
					{
						// we need to break out of the loop
						hasMoreItems = false;
					}
					else
					{
						hasMoreItems = true;
						pageIndex++;
					}
				}
				// The company's map is stored only when every page loaded.
				m_mailboxes.Add(companyId, mailboxesbyCompany);
			}
			catch (Exception e)
			{
				// Any failure drops the whole mailbox cache, including companies loaded earlier.
				m_mailboxes = null;
				throw new Exception("Retreive Subscribers by Company (companyId = " + companyId + ") : " + e.Message);
			}
		}
		//--------------------------------------------------------------------
		public void ReleaseSubscriberList(OLWebClient olWebClient)
		{
			if (m_mailboxes != null)
				m_mailboxes.Clear();
			m_mailboxes = null;
		}
		//--------------------------------------------------------------------
		public void ConnectAndGetJWT(OLWebClient olWebClient)
		{
			string loginUrl = "";
			loginUrl = string.Format(LOGIN_URL, m_strHost);
			string loginResult = olWebClient.LoginWebMethod(loginUrl, m_strUserName, m_strWebPassword);
			// A response containing "IXMError" is a failed login and is thrown with the response
			// text; any other response is stored whole as the token.
			if (loginResult.Contains("IXMError"))
			{
				throw new Exception(loginResult);
			}
			m_olJwt = loginResult;
		}
		//--------------------------------------------------------------------
		public void DisconnectFromOL(OLWebClient olWebClient)
		{
			var logoutUrl = "";
			logoutUrl = string.Format(LOGOUT_URL, m_strHost);
			olWebClient.LogoutWebMethod(logoutUrl, m_olJwt);
			// Emptying the token makes the next call that checks OLJwt log in again.
			m_olJwt = "";
        }
		//--------------------------------------------------------------------
		//--------------------------------- PROPERTIES --------------------------
		public string HostName { get { return m_strHost;} }

		public int TimeOffset { get { return m_timeOffset;} }

		public string UserName { get { return m_strUserName;} }
		public string WebPassword { get { return m_strWebPassword;} }

		public bool UseSSL { get { return m_bUseSSL;} }

		public bool VerifyCert { get { return m_bVerifyCert;} }

		public string LocalHostName { get { return m_localHostDomain;} }

		public string DomainAlias { get {return m_domainAlias; } }

		public string MmVersion { get { return m_olVersion;} }

		public string OLJwt { get { return m_olJwt; } }

		public Dictionary<string, string> OLCompanies
		{
			// Returns the cached dictionary itself, which is null until RetrieveCompanies first
			// runs.
			get { return m_companies; }
		}

		public Dictionary<string, Dictionary<string, string>> OLMailBoxes
		{
			get
			{
				return m_mailboxes;
			}
		}
	}
}
