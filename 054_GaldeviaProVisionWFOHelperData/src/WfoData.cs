using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace Galdevia.ProVision.WFO_Helper.Data
{
	public class WfoData
	{
		public enum OPERATION
		{
				ADD,
				CHANGE,
				GET,
				UNKNOWN
		}

		// Singleton access
		private static readonly WfoData mInstance = new WfoData();
		public static WfoData Instance
		{
			get { return mInstance; }
		}

		// Members related to the import
		private string m_sUrl;
		private string m_sLogin;
		private string m_sPassword;
		private string m_sConfig;
		private string m_sFileName;
		private ConfigReader m_driver;	// Driver for the import
		private WfoTableData m_tableData;	// For 'last operation' - how to add, update, or find a Wfo address from Pvn record
		private string m_sTable;	// Current Galdevia Pvn table being converted (i.e. "wfo bulk recording", "wfo on demand", "wfo meeting", "wfo user")
		private string m_sPrevTable;	// Previous Galdevia Pvn table converted (must have been converted to be assigned and to do any "update" stuff)
		private int m_iWebPage;	// Counter to deal with more data on the web list than fits on one page (this is the Web Page Count, beginning with "0")
		private WfoData.OPERATION m_lastOp = WfoData.OPERATION.UNKNOWN;	// OPERATION that was just completed, if needed.

		private bool m_bError = false;	// Error to be processed
		private bool m_bWarning = false;	// Warning to be processed
		private bool m_bCancelled = false;	// Process is to be cancelled

		// CM lists to match data in files to data in switch list
		private Dictionary<int, string> m_CmsOnWeb = new Dictionary<int, string>();
		private List<string> m_CmsInData = new List<string>();
		private int m_CmIndex = -1;
		private int m_TblIndex = -1;

		// Port lists to match transaction and adds/changes
		private List<string> m_PortsOnWeb = new List<string>();
		private List<string> m_PortsAdd = new List<string>();
		private Dictionary<string, int> m_PortsChange = new Dictionary<string, int>();	// Port and page where it appears
		private int m_iPortIndex = -1;

		private Converter m_conv = new Converter();	// Converter file (used to convert between Wfo and Galdevia objects)

		// Protected constructor is to prevent instantiation and satisfy the singleton
		protected WfoData()
		{
		}

		// Returns number from 0-100 (but not 100 due to the ASSIGNED event)
		public int Progress(bool bLookAtTables, bool bLookAtRecords)
		{
			// Integer division, so each finished table adds a whole share of 90, e.g. with 3
			// tables and index 1 this gives 30. m_TblIndex starts at -1, so calling before Load
			// gives a negative value.
			int iProg = 90*m_TblIndex/m_driver.Tables.Count;
			// Non-short-circuit '&' is harmless here because both sides are plain bool values with
			// no side effects.
			if(m_CmIndex > 0 & bLookAtTables)
			{
				// The current data source's share of one table's 90 points, e.g. 3 tables, 2
				// sources, index 1 gives 90/6 = 15.
				iProg += 90*(m_CmIndex)/(m_CmsOnWeb.Count*m_driver.Tables.Count);
			}
			if(m_iPortIndex > 0 & bLookAtRecords)
			{
				// Throws DivideByZeroException when there are no adds or changes and m_iPortIndex
				// is above zero, as the divisor is then zero.
				iProg += 90*(m_iPortIndex)/(m_CmsOnWeb.Count*(m_PortsAdd.Count + m_PortsChange.Count)*m_driver.Tables.Count);
			}
			Trace.WriteLine(string.Format("{0} tbl {1} switch {2} port w {3} is {4}", m_TblIndex, m_CmIndex, m_iPortIndex, bLookAtRecords, iProg));
			return iProg;
		}

		public WfoData.OPERATION LastOp
		{
			get { return m_lastOp; }
			set { m_lastOp = value; }
		}

		public string PrevTable
		{
			get{ return m_sPrevTable; }
		}

		public int CmsOnWebCount
		{
			get { return m_CmsOnWeb.Count; }
		}

		public int CurrentCmId
		{
			// Relies on Dictionary enumeration order matching insertion order, which holds only
			// while no entry has been removed since the last Clear.
			get { return m_CmsOnWeb.Keys.ElementAt(m_CmIndex); }
		}

		public string CurrentCmName
		{
			get { return m_CmsOnWeb.Values.ElementAt(m_CmIndex); }
		}
		
		public bool CurrentPortExists
		{
			get { return m_PortsOnWeb.Contains(CurrentPort); }
		}
		
		public string CurrentPort
		{
			// Changes are indexed first and adds after them, e.g. with 2 changes index 3 returns
			// m_PortsAdd[1]. The index must be within 0 to adds plus changes minus 1.
			get { return m_iPortIndex < m_PortsChange.Count ? m_PortsChange.ElementAt(m_iPortIndex).Key : m_PortsAdd.ElementAt(m_iPortIndex - m_PortsChange.Count); }	// Get record to UPDATE if we have one, or to ADD if we don't (should be ok, convention sorts Ports before Cists)
		}
		
		public string Url
		{
			get { return m_sUrl; }
			set { m_sUrl = value; }
		}

		public string Login
		{
			get { return m_sLogin; }
			set { m_sLogin = value; }
		}

		public string Password
		{
			get { return m_sPassword; }
			set { m_sPassword = value; }
		}
		
		public string Config
		{
			get { return m_sConfig; }
			set { m_sConfig = value; }
		}

		public string FileName
		{
			get { return m_sFileName; }
			set { m_sFileName = value; }
		}

		public bool Error
		{
			get { return m_bError; }
			set { m_bError = value; }
		}

		public bool Warning
		{
			get { return m_bWarning; }
			set { m_bWarning = value; }
		}

		public bool Cancelled
		{
			get
			{
				// Locks on the singleton itself so a cancel request from another thread is seen by
				// the worker loop.
				lock(this)
				{
					return m_bCancelled;
				}
			}
			set
			{
				lock(this)
				{
					m_bCancelled = value;
				}
			}
		}
		
		public ConfigReader.OPERATION Operation
		{
			get { return m_driver.Operation; }
		}

		public string CurrentTable
		{
			get { return m_sTable; }
		}

		public int NotChangedCnt
		{
			get { return m_conv.NotChangedCnt; }
		}

		public int AddedCnt
		{
			get { return m_conv.AddedCnt; }
		}

		public int ChangedCnt
		{
			get { return m_conv.ChangedCnt; }
		}

		/// <summary>
		/// Must be called before the data sources for a new table are collected, since NextCm walks
		/// m_CmsOnWeb from index -1.
		/// </summary>
		public void ResetCms()		// new list for each table
		{
			m_CmsOnWeb.Clear();
			m_CmsInData.Clear();
			m_CmIndex = -1;
		}
		
		/// <summary>
		/// Keeps each data source name once, in the order it is first seen, whatever the number of
		/// ports that carry it.
		/// </summary>
		public void SetCmsInData(List<WfoPortData> ports)
		{
			foreach(WfoPortData port in ports)
			{
				if(!m_CmsInData.Contains(port.CM))
				{
					m_CmsInData.Add(port.CM);
				}
			}
		}
		
		/// <summary>
		/// Advances before it checks, so the first call moves from -1 to the first source. Returns
		/// false on an empty list.
		/// </summary>
		public bool NextCm()
		{
			m_CmIndex++;
			if(m_CmIndex >= m_CmsOnWeb.Count)
			{
				return false;
			}
			return true;
		}

		public void AddCmFromWeb(int iId, string sName)
		{
			// For SET and DELETE, only sources named in the import are kept. For GET every source
			// is kept. Any other operation adds nothing.
			if(WfoData.Instance.Operation == ConfigReader.OPERATION.SET
				|| WfoData.Instance.Operation == ConfigReader.OPERATION.DELETE)
			{
				if(m_CmsInData.Contains(sName))
				{
					// Dictionary.Add throws on a repeated id, so each web id must be reported only
					// once per table.
					m_CmsOnWeb.Add(iId, sName);
					// A single-space name is still stored but not logged.
					if(sName != " ")
					{
						Logger.Instance.Log(Logger.Severity.INFO, "Data Source " + sName + " found.");
					}
				}
				else
				{
					Logger.Instance.Log(Logger.Severity.WARNING, "Data Source " + sName + " that is not getting provisioned found.");
				}
			}
			else if(WfoData.Instance.Operation == ConfigReader.OPERATION.GET)
			{
				m_CmsOnWeb.Add(iId, sName);
				if(sName != " ")
				{
					Logger.Instance.Log(Logger.Severity.INFO, "Data Source " + sName + " found.");
				}
			}
		}

		//
		// Remove a port from our working lists due to no changes to be made (called when "no change").
		// As conversion is done after port discovery and before updating, the rec must be an added one
		public void RemovePort(string sPort)
		{
			m_PortsOnWeb.Remove(sPort);
			if(m_PortsAdd.Contains(sPort))		// We figured it was an add instead of an update (was never seen, not just a change to use "N" response). Remove and reset counter.
			{
				m_PortsAdd.Remove(sPort);
			}
			else							// Remove the port from the CHANGE list and reset counter.
			{
				m_PortsChange.Remove(sPort);
			}
			// Undoes the counter set by RecordAdded or RecordChanged for this port, so the totals
			// count only real edits.
			if(m_lastOp == OPERATION.ADD)
			{
				m_conv.DecreaseAdd();
			}
			else if(m_lastOp == OPERATION.CHANGE)
			{
				m_conv.DecreaseChange();
			}
			
			// Moves the index back so the following NextPort lands on the entry that took the
			// removed port's place.
			m_iPortIndex--;	// As we're removing, we don't want to move to the next port
		}

		// Go through the data list and make sure that we have records for real Cm's. If we don't, make a note
		// and remove those records from play
		public void VerifyCms()
		{
			if(WfoData.Instance.Operation == ConfigReader.OPERATION.SET
				|| WfoData.Instance.Operation == ConfigReader.OPERATION.DELETE)
			{
				// Runs only after AddCmFromWeb has filled m_CmsOnWeb for this table, otherwise
				// every source would be dropped.
				foreach(string sCm in m_CmsInData)
				{
					if(!m_CmsOnWeb.Values.Contains(sCm))
					{
						Logger.Instance.Log(Logger.Severity.WARNING, "Data for " + sCm + " will not be modifed as Data Source does not exist.");
						Importer.Instance.RemoveRecordsForCm(sCm);	// Do this and cnt will process the "left over ports" as ADDS
					}
				}
			}
		}
		
		public void ResetWebPage()
		{
			m_iWebPage = 0;	// Reset for next table
		}
		
		public void ResetCmPorts()
		{
			// The port list is cleared only on the first page, so later pages add to it and the
			// whole list builds up across pages.
			if(m_iWebPage == 0)
			{
				m_iPortIndex = -1;
				m_PortsOnWeb.Clear();
			}
			// After this the first page is 1, which SetCmPorts and the page values in
			// m_PortsChange rely on.
			m_iWebPage++;
		}
		
		//
		// Determine what to do with the Cm's ports that we have on web. Adds go to "m_PortsAdd" unless changed to
		// "m_PortsChanged".
		public void SetCmPorts(bool bIsLastPage)
		{
			if(WfoData.Instance.Operation == ConfigReader.OPERATION.GET)
			{
				//
				// GET and we're showing everything... so they are all changes and we don't care about the page
				if(m_iWebPage == 1)
				{
					// Cleared only on page 1, so ports from later pages add to the ones found
					// earlier.
					m_PortsAdd.Clear();
					m_PortsChange.Clear();
				}
				foreach(string sPort in m_PortsOnWeb)
				{
					if(!m_PortsChange.ContainsKey(sPort))
					{
						m_PortsChange.Add(sPort, m_iWebPage);
					}
				}
			}
			else
			{
				//
				// ADD/UPDATE - check which page and port to see if it exists
				foreach(string sPort in m_PortsOnWeb)
				{
					// m_PortsOnWeb holds every page seen so far, so ports already moved are no
					// longer in m_PortsAdd and are not added twice.
					if(m_PortsAdd.Contains(sPort))	// Check ADDS to see if a target port exists on a page we're looking at and move it to CHANGE if so
					{
						// Records the page where the port was found, which NextPortPage returns so
						// the caller can go back to it.
						m_PortsChange.Add(sPort, m_iWebPage);
						m_PortsAdd.Remove(sPort);
					}
				}
			}
		}
		
		public int NextPortPage()
		{
			// Returns the page of the next change, 0 when the next entry is an add, and 1 once
			// every entry has been handled.
			if(m_iPortIndex + 1 < m_PortsAdd.Count + m_PortsChange.Count)
			{
				return m_iPortIndex + 1 < m_PortsChange.Count ? m_PortsChange.ElementAt(m_iPortIndex + 1).Value : 0;
			}
			return 1;
		}

		public bool NextPort()
		{
			m_iPortIndex++;
			if(m_iPortIndex >= m_PortsAdd.Count + m_PortsChange.Count)
			{
				return false;
			}
			return true;
		}

		public void ExtractRecordsFromData(List<WfoPortData> ports, string sCm)
		{
			// Every import port for this source starts as an add. SetCmPorts moves the ones found
			// on the web into changes.
			m_PortsAdd.Clear();
			m_PortsChange.Clear();
			foreach(WfoPortData port in ports)
			{
				if(port.CM == sCm)
				{
					m_PortsAdd.Add(port.Port);
				}
			}
		}

		public void AddPortFromWeb(string sType, string sPort)
		{
			string sTrimmedPort = sPort;
			// Strips quotes only when the value both starts and ends with one. A single '"' has
			// both, so it is trimmed to an empty string.
			if(sPort.IndexOf("\"") == 0 && sPort.LastIndexOf("\"") == sPort.Length - 1)
			{
				sTrimmedPort = sPort.TrimStart('"');
				sTrimmedPort = sTrimmedPort.TrimEnd('"');
			}
			m_PortsOnWeb.Add(sTrimmedPort);
			Logger.Instance.Log(Logger.Severity.INFO, sType + " " + sTrimmedPort + " found.");
		}

		public void Load()
		{
			GetDriver();
		}

		//
		// Go to next table from the Config Reader. Clears working data and sets for next! This also
		// selects the proper "next" TableData object and clears the old one (prior table).
		public bool NextTable()
		{
			// Saved before the index moves, so PrevTable names the table just finished even when
			// this returns false.
			m_sPrevTable = m_sTable;	// The last table processed
			m_TblIndex++;
			if(m_TblIndex >= m_driver.Tables.Count)
			{
				m_sTable = null;
				m_tableData = null;
				return false;
			}
			m_sTable = m_driver.Tables[m_TblIndex];
			m_tableData = new WfoTableData(m_sTable);
			return true;
		}

		// Methods to convert Pvn objects or Strings to other objects (forma as needed by Wfo web page)
		public void PvnToWeb(PvnTable table, List<WfoPortData> ports)
		{
			m_conv.PvnToWeb(table, ports);
		}

		public void ConfigToWeb(List<WfoPortData> ports)
		{
			m_conv.ConfigToWeb(m_driver.Keys, ports);
		}
		
		public void WebToPvn(List<WfoPortData> ports, PvnTable table)
		{
			m_conv.WebToPvn(ports, table);
		}
		
		// Methods to increment ADD/UPDATE counters when a record is added or updated, or not at all
		public void RecordAdded()
		{
			m_lastOp = OPERATION.ADD;
			m_conv.RecordAdded();
		}

		public void RecordChanged()
		{
			m_lastOp = OPERATION.CHANGE;
			m_conv.RecordChanged();
		}
		
		public void RecordNotChanged()
		{
			// Any last operation other than ADD, including UNKNOWN, takes one off the change
			// count.
			if(m_lastOp == OPERATION.ADD)
			{
				m_conv.DecreaseAdd();
			}
			else
			{
				m_conv.DecreaseChange();
			}
		}
		
		// Methods to handle all things table dependant, as they are so different from table to table. The WfoTableData
		// instance of the object handles all these methods. See WfoTableData class for more info.
		public string GetTableId()
		{
			return m_tableData.GetId();
		}
		
		public string GetTablePageHeader()	// To make sure we have the correct page to get data from
		{
			return m_tableData.GetPageHeader();
		}
		
		public bool IsOperationsMenu()
		{
			return m_tableData.IsOperationsMenu();
		}
		
		public string GetTableDescription()
		{
			return m_tableData.GetDescription();
		}
		
		public string GetTableIdName()
		{
			return m_tableData.GetIdName();
		}

		public string GetTableSubmitCommand()
		{
			return m_tableData.GetSubmitCommand();
		}
		
		public string GetTableSummary(int iPortCount)	// To parse the page to get a count of ports (or addresses for b c "no ports in data" or "cm has no ports" etc.
		{
			return m_tableData.GetSummary(iPortCount);
		}

		public string GetTableObjectType(bool bStartCap, bool bCanBePlural)
		{
			return m_tableData.GetObjectType(bStartCap, bCanBePlural);
		}

		public bool SetTableData(WebDataAccess o, HtmlDocument currentDoc, out string sMsg)
		{
			return m_tableData.SetData(o, currentDoc, out sMsg);
		}
		
		public void GetTableData(WebDataAccess o, HtmlDocument currentDoc)
		{
			m_tableData.GetData(o, currentDoc);
		}
		
		public WfoPortData Convert(Converter c, PvnRecord rec)		// Convert Pvn record to Wfo data utilizing the Converter object for conversion. This is due to the
																	// fact that there are many converters, but they don't really vary by table. This is difficult to
																	// describe in a comment, as the correlation is lost without reading the code and data structure.
		{
			return m_tableData.Convert(c, rec);
		}
		
		public WfoPortData Convert(Converter c, string sKey)		// See other "Convert" method for details
		{
			return m_tableData.Convert(c, sKey);
		}
		
		public PvnRecord Convert(Converter c, WfoPortData port, PvnTable table)		// See other "Convert" method for details
		{
			return m_tableData.Convert(c, port, table);
		}

		// Implementation details

		private void GetDriver()	// Get the driver that drives the import for each file and table
		{
			// Reset so that the NextTable call below selects table 0.
			m_TblIndex = -1;			// Start count at
			// With no config folder or file name, no driver is created and later members that read
			// m_driver throw.
			if(m_sConfig != null && m_sFileName != null)
			{
				try
				{
					// The driver file is named after the import file with ".drv.hid" appended,
					// inside the config folder.
					string fq = Path.Combine(m_sConfig, m_sFileName + ".drv.hid");
					m_driver = new ConfigReader(fq);
					if(!NextTable())
					{
						// Caught just below and only logged, so Load returns normally even when no
						// table is defined.
						throw new Exception("No table defined for transaction.");
					}
				}
				catch(Exception e)
				{
					Logger.Instance.Log(Logger.Severity.ERROR, "Error loading driver data: " + e.Message);
				}
			}
		}
	}
}
