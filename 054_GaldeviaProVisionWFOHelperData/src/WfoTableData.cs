using System;
using System.Windows.Forms;

namespace Galdevia.ProVision.WFO_Helper.Data
{
	public class WfoTableData
	{
		private string m_sTable;

		public WfoTableData(string sTable)
		{
			m_sTable = sTable;
		}

		//
		// Determines if Wfo page is operations menu
		public bool IsOperationsMenu()
		{
			// Every table except users is reached through the operations menu, including names not
			// listed here.
			return m_sTable != "wfo user";
		}

		//
		// Determines the constant id for data object strings
		public string GetId()
		{
			// Users and any unknown table give an empty id.
			if(m_sTable == "wfo meeting") return "meeting";
			else if(m_sTable == "wfo on demand") return "ondemand";
			else if(m_sTable == "wfo bulk recording") return "bulk";
			else return "";
		}

		//
		// Because we are using HtmlDocument.Url.Query to monitor screen access, and this
		// query does not include page number, when we search a list after waiting for completion
		// we check to ensure the string matches
		public string GetPageHeader()
		{
			// Meeting and on-demand share one header, so the id or description is still needed to
			// tell the two pages apart.
			if(m_sTable == "wfo meeting" || m_sTable == "wfo on demand") 
									return " Ports Assigned";
			else if(m_sTable == "wfo bulk recording") 
									return " Record calls to or from";
			else if(m_sTable == "wfo user") 
									return " Users";
			else return "";
		}

		//
		// Because we are using HtmlDocument.Url.Document to monitor screen access, and this
		// document reference includes the id for the Wfo page, we can verify we are coming from the right place
		// when we get the information.
		public string GetDescription()
		{
			if(m_sTable == "wfo meeting") return " Meeting";
			else if(m_sTable == "wfo on demand") return " On Demand";
			else if(m_sTable == "wfo bulk recording") return " Bulk Recording";
			else return "";
		}

		//
		// The way the Wfo page is structured, the id and name are not in the same place... so sometimes one is used to identify
		// a Wfo object and other times the other is needed.
		public string GetIdName()
		{
			// User pages identify a row by "name". The address tables use "oldname".
			if(m_sTable == "wfo user") return "name";
			else return "oldname";
		}
		
		public string GetSubmitCommand()
		{
			// The user command begins with a double quote that the others lack, so it can be
			// matched against the attribute text as it appears in the page.
			if(m_sTable == "wfo user") return "\"javascript:OnSubmit('no')";
			else return "javascript:submitkey()";
		}
		
		public string GetObjectType(bool bStartCap, bool bCanBePlural)
		{
			string sDesc = "address";
			if(m_sTable == "wfo user")
			{
				sDesc = "user";
				if(bCanBePlural)
				{
					sDesc = sDesc + "(s)";
				}
			}
			else
			{
				// add 'es' to make plural 'addresses'
				if(bCanBePlural)
				{
					sDesc = sDesc + "(es)";
				}
			}
			if(bStartCap)
			{
				// Capitalizes only the first character, e.g. "address(es)" becomes "Address(es)".
				sDesc = Char.ToUpper(sDesc[0]) + sDesc.Substring(1);
			}
			return sDesc;
		}

		public string GetSummary(int iPortCount)
		{
			string sSummary = "";
			// Any operation other than DELETE and GET reports "Modified".
			if(WfoData.Instance.Operation == ConfigReader.OPERATION.DELETE)
			{
				if(m_sTable == "wfo user")
				{
					sSummary = String.Format("Deleted {0} user(s)!", iPortCount);
				}
				else
				{
					// The source count is all sources kept for this table, not only the ones that
					// had changes.
					sSummary = String.Format("Deleted {0} address(es) on {1} Data Source(s)!", iPortCount, WfoData.Instance.CmsOnWebCount);
				}
			}
			else
			{
				if(m_sTable == "wfo user")
				{
					sSummary = String.Format("{0} {1} user(s)!", (WfoData.Instance.Operation == ConfigReader.OPERATION.GET ? "Found" : "Modified"), iPortCount);
				}
				else
				{
					sSummary = String.Format("{2} {0} address(es) on {1} Data Source(s)!", iPortCount, WfoData.Instance.CmsOnWebCount, (WfoData.Instance.Operation == ConfigReader.OPERATION.GET ? "Found" : "Modified"));
				}
			}
			return sSummary;
		}

		//
		// Set the data below. This method is just a passthrough (uses flags and which variables for ports, et.), but
		// must reside in its own table because the method calls differ from table to table.
		public bool SetData(WebDataAccess o, HtmlDocument currentDoc, out string sMsg)
		{
			// Only the user table fills the message. The other tables and an unknown table leave
			// it empty.
			sMsg = "";
			if(m_sTable == "wfo meeting")
			{
				return o.SetMeeting(currentDoc);
			}
			else if(m_sTable == "wfo on demand")
			{
				return o.SetOnDemand(currentDoc);
			}
			else if(m_sTable == "wfo bulk recording")
			{
				return o.SetBulkRecording(currentDoc);
			}
			else if(m_sTable == "wfo user")
			{
				return o.SetUser(currentDoc, out sMsg);
			}
			// An unknown table name reports failure without touching the page.
			return false;
		}
		
		//
		// Get the data below. Due to the structure of the Wfo pages, we get the data from a bunch of
		// subclasses and combine them all into an arrray that makes them look like a single page. This is
		// the way this is done as I saw no way to get each subclass individually and just update if needed. Note
		// this method is just a passthrough (uses flags), but
		// must reside in its own table because the method calls differ from table to table.
		public void GetData(WebDataAccess o, HtmlDocument currentDoc)
		{
			if(m_sTable == "wfo meeting")
			{
				o.GetMeeting(currentDoc);
			}
			else if(m_sTable == "wfo on demand")
			{
				o.GetOnDemand(currentDoc);
			}
			else if(m_sTable == "wfo bulk recording")
			{
				o.GetBulkRecording(currentDoc);
			}
			else if(m_sTable == "wfo user")
			{
				o.GetUser(currentDoc);
			}
		}
		
		//
		// Convert Galdevia record into Wfo port data. This is just a passthrough (uses flags), but
		// must reside in its own table because the method calls differ from table to table.
		public WfoPortData Convert(Converter c, PvnRecord rec)
		{
			// Stays null for an unknown table name, so callers must handle a null result.
			WfoPortData port = null;	// returned converted port
			if(m_sTable == "wfo meeting")
			{
				port = c.ConvertMeeting(rec);
			}
			else if(m_sTable == "wfo on demand")
			{
				port = c.ConvertOnDemand(rec);
			}
			else if(m_sTable == "wfo bulk recording")
			{
				port = c.ConvertBulkRecording(rec);
			}
			else if(m_sTable == "wfo user")
			{
				port = c.ConvertUser(rec);
			}
			return port;
		}
		
		//
		// Convert Galdevia record into Wfo port data. This is just a passthrough (uses flags), but
		// must reside in its own table because the method calls differ from table to table.
		public WfoPortData Convert(Converter c, string sKey)
		{
			WfoPortData port = null;	// returned converted port
			if(m_sTable == "wfo meeting")
			{
				port = c.ConvertMeeting(sKey);
			}
			else if(m_sTable == "wfo on demand")
			{
				port = c.ConvertOnDemand(sKey);
			}
			else if(m_sTable == "wfo bulk recording")
			{
				port = c.ConvertBulkRecording(sKey);
			}
			else if(m_sTable == "wfo user")
			{
				port = c.ConvertUser(sKey);
			}
			return port;
		}

		//
		// Convert Wfo port data into Galdevia record. This is just a passthrough (uses flags), but
		// must reside in its own table because the method calls differ from table to table.
		public PvnRecord Convert(Converter c, WfoPortData port, PvnTable table)
		{
			PvnRecord rec = null;	// returned converted port
			if(m_sTable == "wfo meeting")
			{
				rec = c.ConvertMeeting(port, table);
			}
			else if(m_sTable == "wfo on demand")
			{
				rec = c.ConvertOnDemand(port, table);
			}
			else if(m_sTable == "wfo bulk recording")
			{
				rec = c.ConvertBulkRecording(port, table);
			}
			else if(m_sTable == "wfo user")
			{
				rec = c.ConvertUser(port, table);
			}
			return rec;
		}
	}
	
	public class WfoUserData : WfoPortData
	{
		private string m_sPassword;
		private string m_sEmailAddress;
		private string m_sAgentId;
		private string m_sSystemAdmin;
		private string m_sRestrictedAdmin;
		private string m_sMayExportRecordingsAsFiles;
		private string m_sMayUseExternalApis;
		private string m_sMayLockRecordings;
		private string m_sMayUnlockRecordings;
		private string m_sLoginMustBeAuthorized;
		private string m_sMayAuthorizeLogins;
		private string m_sMayAuthorizeReply;
		private string m_sMayMonitor;
		private string m_sGaldeviaSegment;
		private string m_sGaldeviaSession;
		private string m_sCalaSegment;
		private string m_sTestSegment;
		private string m_sAddresses;

		public string Password
		{
			get { return m_sPassword; }
			set { m_sPassword = value; }
		}

		public string EmailAddress
		{
			get { return m_sEmailAddress; }
			set { m_sEmailAddress = value; }
		}

		public string AgentId
		{
			get { return m_sAgentId; }
			set { m_sAgentId = value; }
		}

		public string SystemAdmin
		{
			get { return m_sSystemAdmin; }
			set { m_sSystemAdmin = value; }
		}

		public string RestrictedAdmin
		{
			get { return m_sRestrictedAdmin; }
			set { m_sRestrictedAdmin = value; }
		}

		public string MayExportRecordingsAsFiles
		{
			get { return m_sMayExportRecordingsAsFiles; }
			set { m_sMayExportRecordingsAsFiles = value; }
		}

		public string MayUseExternalApis
		{
			get { return m_sMayUseExternalApis; }
			set { m_sMayUseExternalApis = value; }
		}

		public string MayLockRecordings
		{
			get { return m_sMayLockRecordings; }
			set { m_sMayLockRecordings = value; }
		}

		public string MayUnlockRecordings
		{
			get { return m_sMayUnlockRecordings; }
			set { m_sMayUnlockRecordings = value; }
		}

		public string LoginMustBeAuthorized
		{
			get { return m_sLoginMustBeAuthorized; }
			set { m_sLoginMustBeAuthorized = value; }
		}

		public string MayAuthorizeLogins
		{
			get { return m_sMayAuthorizeLogins; }
			set { m_sMayAuthorizeLogins = value; }
		}

		public string MayAuthorizeReply
		{
			get { return m_sMayAuthorizeReply; }
			set { m_sMayAuthorizeReply = value; }
		}

		public string MayMonitor
		{
			get { return m_sMayMonitor; }
			set { m_sMayMonitor = value; }
		}

		public string GaldeviaSegment
		{
			get { return m_sGaldeviaSegment; }
			set { m_sGaldeviaSegment = value; }
		}

		public string GaldeviaSession
		{
			get { return m_sGaldeviaSession; }
			set { m_sGaldeviaSession = value; }
		}

		public string CalaSegment
		{
			get { return m_sCalaSegment; }
			set { m_sCalaSegment = value; }
		}

		public string TestSegment
		{
			get { return m_sTestSegment; }
			set { m_sTestSegment = value; }
		}

		public string Addresses
		{
			get { return m_sAddresses; }
			set { m_sAddresses = value; }
		}
	}
}
