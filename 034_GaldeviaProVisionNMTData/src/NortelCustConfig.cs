/*
 * Loads one customer's Nortel switch configuration from table records into in-memory collections:
 * a hot line list, forwarding defaults, directory-number entries (NortelDnb), sets, NCOS-to-FRL
 * mappings, pickup groups and speed call lists. GetCustConfig is the entry point and fixes the
 * order. DNB entries are built first and then updated from the TSP records. Sets come next, and
 * their keys, NCOS values and pickup groups feed the later steps. Every step reads and adds to the
 * shared lists lDnbs, lSets and lSpeedCallList, and removals are recorded in a DN-to-TN map of
 * items that are not migrated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdevia.ProVision.Common;
using Galdevia.ProVision.Common.CommonModel;
using System.Xml;
using System.IO;

namespace Galdevia.ProVision.NMT.Data
{
	public class NortelCustConfig : BaseNortel
	{
		// Fields/data
		private const string VIRTUAL_TOTAL = "    Number of virtual sets";
		/// <summary>
		/// Label strings for the evaluation report. Those used by GetCustEvaluation become its
		/// dictionary keys, and the leading spaces are part of each key, so a lookup must match
		/// them exactly.
		/// </summary>
		private const string ANALOG_TOTAL = "    Number of Analog sets";
		private const string DIGITAL_TOTAL = "    Number of Digital sets";
		private const string IP_TOTAL = "    Number of Unistim IP sets";
		private const string BRI_TOTAL = "    Number of BRI sets";
		private const string UEXT_TOTAL = "    Number of UEXT sets";
		private const string SIP_TOTAL = "        Number of SIP sets";
		private const string MOBX_TOTAL = "        Number of MobileX sets";
		private const string MOB_TOTAL = "        Number of Mobility sets";
		private const string OCS_TOTAL = "        Number of OCS client sets";
		private const string PC_CLNT_TOTAL = "    Number of PC client sets";
		private const string TOTAL_ACD_SUPERVISORS = "    Number of CC Supervisors";
		private const string TOTAL_ACD_AGENTS = "    Number of CC Agents";
		private const string TOTAL_ACD_CALLPILOT = "    Number of CallPilot Agents (Ports)";
		private const string TOTAL_ACD_ICB = "    Number of Integrated Conference Bridge Agents (Ports)";
		private const string TOTAL_EXTS = "    Number of Extensions that map to CM stations";
		private const string TOTAL_MULTISET_EXTS = "    Number of Extensions that map to multiple CM stations";
		private const string TOTAL_SPECIAL_MCR_EXTS = "    Number of MCR / MCN Extensions that need special handling";
		private const string TOTAL_ATTENDANTS = "    Number of Attendant consoles";
		private const string TOTAL_CDP_EXTS = "    Number of CDP Extensions";
		private const string TOTAL_ACD_EXTS = "    Number of ACD Extensions";
		private const string TOTAL_CDNS = "    Number of CDN's";
		private const string TOTAL_PICKUP_GRPS = "    Number of call pickup groups";
		private const string TOTAL_SPL_PICKUP_GRPS = "    Number of call pickup groups that need special handling";
		private const string TOTAL_DGT_CONV_TREES= "    Number of Incomming Digit Conversion trees";
		private const string TOTAL_NCOS_FRL = "    Number of NCOS / FRL defined";
		private const string TOTAL_RLIS = "    Number of RLI's defined";
		private const string TOTAL_ROUTES = "    Number of Routes defined";
		private const string TOTAL_TRUNKS = "    Number of Trunks defined";

		/// <summary>
		/// Counts how many times one DN appears as an "MCR " key across all sets loaded by AddSet.
		/// The count starts at 1 when the DN is first seen.
		/// </summary>
		public class MCR
		{
			public string DN;
			public int count;

			public MCR( string DN )
			{
				this.DN = DN;
				this.count = 1;
			}

			public void IncrCount()
			{
				count++;
			}
		}

		// Private data
		private string sCustNum;
		/// <summary>
		/// Sets loaded by AddSet; speed call extraction, FRL assignment and pickup-group mapping
		/// all read this list after it is filled.
		/// </summary>
		private List<NortelSet>							lSets;
		private List<string>							lMixDNtoChange;
		private Dictionary<string, string>				dDN2TNmap;
		private Dictionary<string, string>				dNcosFrlMap;
		/// <summary>
		/// DN mapped to the space-separated TNs of an item left out of migration; the first entry
		/// added for a DN is kept and later ones are ignored.
		/// </summary>
		private Dictionary<string, string>              dNortelSetsNotMigrated;
        private Dictionary<string, string>              dNortelSetsWithBFS;
        private List<string>                            lNortelVirtualOffice;
		private List<string>							lSystemSpeedCallList;
		private List<string>							lMissingFromSCL;
		/// <summary>
		/// One entry per distinct MCR DN, filled by AddMcrDns.
		/// </summary>
		private List<MCR>								lMcrDns;
		/// <summary>
		/// Pickup group number mapped to the TNs of every set in that group; group "0" is never
		/// stored.
		/// </summary>
		private Dictionary<string, List<string>>		dRnpgTns;
		private NortelSpeedCallList						hotLineList;
		/// <summary>
		/// Holds both the 100-entry sub lists cut from the hot line list and every speed call list
		/// pulled from the "cs scl" records.
		/// </summary>
		private List<NortelSpeedCallList>               lSpeedCallList;
		private int totalCDP;
		private string startParkExt;
		private int parkExtCnt;
		private int totalAttendants;
		private int NumExts;
		/// <summary>
		/// All DNB entries; AddDNB appends one per TN, so a DN with several appearances has several
		/// entries.
		/// </summary>
		private List<NortelDnb>							lDnbs;
        /// <summary>
        /// Snapshot of lDnbs taken at the end of AddDNBsToCustConfig, before the TSP step adds more
        /// entries; RemoveNortelDnb keeps it in step with lDnbs.
        /// </summary>
        private List<NortelDnb> lDnbs_NotAssigned;

        // Properties
        public string StartParkExt { get { return startParkExt; } }
		public int ParkExtCnt { get { return parkExtCnt; } }
        public Dictionary<string, string> NortelSetsNotMigrated { get { return dNortelSetsNotMigrated; } }
        public Dictionary<string, string> NortelSetsWithBFS { get { return dNortelSetsWithBFS; } }
        public List<string> NortelVirtualOffice {  get { return lNortelVirtualOffice; } }
        public List<string> SystemSpeedCallList { get { return lSystemSpeedCallList; } }

		/// <summary>
		/// Attribute ids passed to GetNodesFromBaseNode to collect a DNB record's sub-TN strings,
		/// which InfoTnKey and GetSubTnType then parse.
		/// </summary>
		private readonly int[] SUB_TN_FIDS = new int[] { 1834752, 1900288, 1965824, 2031360, 2096896, 2162432, 2227968, 2293504, 2359040, 2424576,
			2490112, 2555648, 2621184, 2686720, 2752256, 2817792, 2883328, 2948864, 3014400, 3079936,
			3145472, 3211008, 3276544, 3342080, 3407616, 3473152, 3538688, 3604224, 3669760, 3735296 };

        // Methods
        public NortelCustConfig( string sNum )
		{
			// Every collection is created here except hotLineList and lDnbs_NotAssigned, which
			// stay null until PopulateHotLineList and AddDNBsToCustConfig assign them.
			this.sCustNum = sNum;
			this.lSets = new List<NortelSet>();
			this.dDN2TNmap = new Dictionary<string, string>();
			this.dNcosFrlMap = new Dictionary<string, string>();
			this.lMcrDns = new List<MCR>();
			this.dRnpgTns = new Dictionary<string, List<string>>();
			this.lSpeedCallList = new List<NortelSpeedCallList>();
			this.lDnbs = new List<NortelDnb>();
			this.lMixDNtoChange = new List<string>();
			this.dNortelSetsNotMigrated = new Dictionary<string, string>();
            this.dNortelSetsWithBFS = new Dictionary<string, string>();
            this.lNortelVirtualOffice = new List<string>();
			this.lSystemSpeedCallList = new List<string>();
			this.lMissingFromSCL = new List<string>(); ;
		}

		/// <summary>
		/// The order matters: DNBs must exist before PopulateTspTnDnMap can update their TNs. NCOS
		/// mapping must come before AddFrlInSets. Speed call lists go last because they are found
		/// by scanning the keys of every set loaded above, BRI sets included.
		/// </summary>
		public void GetCustConfig( string sConfigPath )
		{
			// Load the hot line list
			PopulateHotLineList();
			
			// Logs an error and leaves the shared forwarding values unchanged when the RDR or
			// IXNOTIA record is missing; loading continues either way.
			GetForwardConfig(sConfigPath);

			// Must do the DNBs!!!
			AddDNBsToCustConfig();

			// Now we can do the rest of the DNs
			if ( NMTConfig.Instance.MigrateAll)
				PopulateTspTnDnMap();
	
			AddSetsToCustConfig(sConfigPath);

			// Now we can put in the BRI sets
			if ( NMTConfig.Instance.MigrateAll)
			{
				AddBRIsToCustConfig();
				PopulateNcosFrlMap();
				AddFrlInSets();
				PopulateRnpgTnMap();
			}
			PopulateSpeedCallList();
		}

		private void ReplaceDN(string OrigDN,string newDN,string sTN, string keyNum)
		{
			List<NortelDnb> currentDnbList = lDnbs.FindAll( x => x.DN.Equals( OrigDN ));
			foreach (NortelDnb nDnb in currentDnbList )
			{
				if (!nDnb.TN.Equals(sTN))
				{
					NortelSet s = lSets.Find( x => x.sTN.Equals( nDnb.TN ) );
					if (s != null)
					{
					
					NortelKey k = s.Keys.Find( x => x.KeyNum.Equals( nDnb.KeyNum ) );
					if (k != null)
						{
							k.Data1 = newDN;
							k.Data2 = keyNum;						
						}
					}
				}
			}
			lDnbs.RemoveAll( x => x.DN.Equals( OrigDN ) );
		}
		private void PopulateHotLineList()
		{
			int progress = 0, progressMax = lSets.Count;
			NortelSwitchConfig.ReportSetProgress( "Loading Hot Line list", progress, progressMax );

			// Only the first hot line record whose customer attribute equals sCustNum is used,
			// because of the break below; with no match hotLineList stays null.
			string sTableId = "cs htl";
			hotLineList = null;
			foreach ( NetTableRecord rec in GetTableRecords( sTableId ) )
			{
				if (GetAttributeValue( rec, 2293508 ).Equals( sCustNum ))
				{
					int scl = 10000;
					string sHLCallListNum = GetAttributeValue( rec, 2293504 );
					string sHLSize = GetAttributeValue(rec, 2293520);
					hotLineList = new NortelSpeedCallList( sHLCallListNum );
					hotLineList.Size = sHLSize;
					NortelSpeedCallList subCallList = null;
					int j = 0;
					// Each non-empty entry goes into hotLineList under its original index and into
					// a sub list of 100 numbered from 10000 upward. For example, 250 entries fill
					// list 10000 (keys 0-99), list 10001 (0-99) and list 10002 (0-49).
					for ( int i = 0; i < 1000; i++ )
					{
						if (rec.Has( 2355200 + i ) && !String.IsNullOrWhiteSpace( rec.Get( 2355200 + i ) ))
						{
							// j counts only non-empty entries, so gaps in the source indexes do
							// not leave gaps in the sub lists.
							if (j % 100 == 0)
							{
								subCallList = new NortelSpeedCallList(scl.ToString());
								scl++;
								subCallList.Size = "100";
								subCallList.SystemList = false;
								lSpeedCallList.Add(subCallList);
							}

							string sHLkey = i.ToString();
							string sSubHLkey = (j % 100).ToString();               
							j++;
							string sHLDial = rec.Get(2355200 + i);
							// Add to hotlineList and subCallList
							hotLineList.DialStrings.Add(sHLkey, sHLDial);
							subCallList.DialStrings.Add(sSubHLkey, sHLDial);
						}
					}
					break;
				}
			}
		}

		private void PopulateSpeedCallList()
		{
			int progress = 0, progressMax = lSets.Count;
			NortelSwitchConfig.ReportSetProgress( "Loading Speed lists", progress, progressMax );

			string sTableId = "cs scl";
			List<NetTableRecord> recScls = GetTableRecords( sTableId );
			if (recScls.Count == 0)
			{
				DoLog( "Warning", "No speed call lists where found." );
				return;
			}

			// SCC, SCU, SSC and SSU keys carry the speed call list number in Data1; each number is
			// extracted once and later hits reuse the stored list.
			foreach ( NortelSet sets in lSets )
			{
				foreach ( NortelKey keys in sets.Keys )
				{
					string keyType = keys.Type;
					if ( keyType.Equals( "SCC" ) || keyType.Equals( "SCU" ) ||
							keyType.Equals( "SSC" ) || keyType.Equals( "SSU" ) )
					{
						// Need to add speed call list
						string sSclNum = keys.Data1;
						if (!ExtractSpeedCallList(sSclNum, recScls, false))
							lMissingFromSCL.Add(sSclNum);
					}
				}

				// Add the SSU if it defined
				if (sets.sSSU != "")
				{
					string sSsuNum = sets.sSSU;
					if (!ExtractSpeedCallList(sSsuNum, recScls, true))
						lMissingFromSCL.Add(sSsuNum);
				}
			}
			NortelSwitchConfig.ReportSetProgress( "", ++progress, progressMax );
		}

		/// <summary>
		/// searching for all Speed Call Lists defined by records and extracting the needed
		/// records
		/// </summary>
		/// <param name="SclNum"></param>
		/// <param name="recScls"></param>
		/// <param name="isSSUExist"></param>
		/// <returns></returns>
		private bool ExtractSpeedCallList(string SclNum, List<NetTableRecord> recScls, bool isSSUExist)
		{
			// Returns true when the list was already stored or its record was found; false only
			// when no "cs scl" record carries a matching list number.
			bool isSCLsAdded = false;
			int dialStringsCounter = 0;
			// Search if already SCL was extracted
			NortelSpeedCallList nSCL = lSpeedCallList.Find(nScl => nScl.CallListNum == SclNum);
			if (nSCL == null)
			{
				nSCL = new NortelSpeedCallList(SclNum);
				isSCLsAdded = true;
			}

            if (isSCLsAdded)
            {
				// Search for call list in record
				NetTableRecord recScl = null;
				foreach (NetTableRecord dataRecSCL in recScls)
				{
					string sListNum = GetAttributeValue(dataRecSCL, 2293504);

					int dataSclNum = -1, intListNum = -1;
					// List numbers are compared as integers, so "007" matches "7"; a number that
					// does not parse never matches.
					if (Int32.TryParse(SclNum, out dataSclNum) && Int32.TryParse(sListNum, out intListNum) && dataSclNum == intListNum)
					{
						recScl = dataRecSCL;
						break;
					}
				}

				// Handle not found speed call list record
				if (recScl == null)
				{
					// Speed call list record not found
					if (!lMissingFromSCL.Contains(SclNum))
						DoLog("Warning", "Speed list " + SclNum + " not found in 'cs scl' Table.");
					return false;
				}

				nSCL.NCOS = GetAttributeValue(recScl, 2293512);
				nSCL.Size = GetAttributeValue(recScl, 2293520);
				int nSize = 0;
				// A non-numeric size parses to 0 and takes the one-digit padding.
				Int32.TryParse(nSCL.Size, out nSize);
				int padderOfZeros = 0;

				// The key width follows the list size. Size 8 keeps key 5 as "5", size 50 makes it
				// "05" and size 1000 makes it "005". PadLeft never shortens, so key 100 in a
				// size-100 list stays "100".
				if (nSize <= 10)
				{
					// pad with one 0
					padderOfZeros = 1;
				}
				else
				{
					if (nSize <= 100)
					{
						// pad with two 0
						padderOfZeros = 2;
					}
					else
					{
						// pad with three 0
						padderOfZeros = 3;
					}
				}

				for (int i = 0; i <= 1000; i++)
				{
					if (recScl.Has(2355200 + i) && !String.IsNullOrWhiteSpace(recScl.Get(2355200 + i)))
					{
						// Add to spedcall list
						string SCLkey = i.ToString().PadLeft(padderOfZeros, '0');
						string SCLnumber = recScl.Get(2355200 + i);
						nSCL.DialStrings.Add(SCLkey, SCLnumber);

						dialStringsCounter++;
					}
				}



				// For an SSU list with no dial strings, nothing is stored or added to
				// SystemSpeedCallList, yet true is still returned, so a later call searches the
				// records again.
				if (isSSUExist)
				{
					if (dialStringsCounter != 0) // check number of SSU is not zero
					{
						nSCL.SystemList = true;
						lSpeedCallList.Add(nSCL);
						SystemSpeedCallList.Add(SclNum);
					}
				}
				else
				{
					nSCL.SystemList = true;
					lSpeedCallList.Add(nSCL);
				}
			}
			return true;
		}
		/// <summary>
		/// search all BRI extensions that need to be migrated
		/// </summary>
		private void PopulateTspTnDnMap()
		{
			List<NetTableRecord> recTSPs = GetCustRecords( "cs tsp", sCustNum );
			int progress = 0, progressMax = recTSPs.Count;
			if ( progressMax == 0 )
				return;

			NortelSwitchConfig.ReportSetProgress( "Loading BRI Extensions", progress, progressMax );
			foreach ( NetTableRecord recTsp in recTSPs )
			{
				// The first space-separated token of the DN status is the DN. An existing DNB with
				// that DN (the first match only) gets this TN; otherwise a new DNB is added. A
				// record with an empty status adds nothing.
				string sTN = GetAttributeValue( recTsp, 1113856 );
				string sDNstatus = GetAttributeValue( recTsp, 2162432 );
				string sDN = "";
				if ( sDNstatus.Length != 0 )
				{
					sDN = sDNstatus.Split( ' ' )[0];
					// Do we have a existing NortelDnb?
					NortelDnb nDnb = lDnbs.Find( x => x.DN.Equals( sDN ) );
					if (nDnb != null)
						nDnb.TN = sTN;
					else
						lDnbs.Add( new NortelDnb( sDN, sTN ) );
				}

				NortelSwitchConfig.ReportSetProgress( "", ++progress, progressMax );
			}
		}

		private void PopulateRnpgTnMap()
		{
			int progress = 0, progressMax = lSets.Count;
			if (progressMax != 0)
			{

				NortelSwitchConfig.ReportSetProgress("Loading Call pickup Groups", progress, progressMax);
				foreach (NortelSet set in lSets)
				{
					// Sets in group "0" are skipped and do not advance the progress count.
					if ((set.sRnpg != "0"))
					{
						List<string> tns = null;
						if (!this.dRnpgTns.TryGetValue(set.sRnpg, out tns))
						{
							tns = new List<string>();
							this.dRnpgTns.Add(set.sRnpg, tns);
						}
						tns.Add(set.sTN);
						NortelSwitchConfig.ReportSetProgress("", ++progress, progressMax);
					}
				}
			}
		}

		/// <summary>
		/// adds the FRL mapped to the NCOS of each set
		/// </summary>
		private void AddFrlInSets()
		{
			// Sets whose NCOS has no entry in dNcosFrlMap keep their NCOS unchanged.
			foreach (NortelSet set in lSets)
			{
				string NCOSsid;
				if (this.dNcosFrlMap.TryGetValue(set.sNCOS, out NCOSsid))
				{
					set.AddFrlToNCOS(NCOSsid);
				}
			}
		}

		/// <summary>
		/// Method search all NCOS records and produce a dictionary from tuples (ncos,NcosSid)
		/// in additon is counts all frl that are zero and add that to the first
		/// </summary>
		private void PopulateNcosFrlMap()
		{
			List<NetTableRecord> recNcosSidList = GetNCTLs( sCustNum );
			bool isZeroZero = true;
			int progress = 0, progressMax = recNcosSidList.Count;
			if ( progressMax == 0 )
				return;

			NortelSwitchConfig.ReportSetProgress( "Loading NCOS", progress, progressMax );
			foreach ( NetTableRecord recNcosSid in recNcosSidList )
			{
				int ncosNum;
				// The NCOS number is parsed and turned back into text, so "03" becomes the key "3"
				// and an unparsable value becomes "0"; a repeated NCOS number makes Dictionary.Add
				// throw.
				Int32.TryParse( GetAttributeValue( recNcosSid, 1179392 ), out ncosNum );
				string sNCOSnum = ncosNum.ToString();
				string sNCOSsid = GetAttributeValue( recNcosSid, 1310464 );
				// Example: records (NCOS 0, FRL 0), (1, 0), (2, 3) give the map {"0":"0",
				// "2":"3"}, so sets with NCOS 1 get no FRL later.
				if ( sNCOSsid.Equals( "0" ) )
				{
					// First FRL is zero
					if ( isZeroZero )
					{
						// Add zero to the map
						this.dNcosFrlMap.Add( sNCOSnum, sNCOSsid );
						isZeroZero = false;
					}
					else
					{
						// Skip all repetitive "0" zero FRL
						continue;
					}
				}
				else
				{
					this.dNcosFrlMap.Add( sNCOSnum, sNCOSsid );
				}
				NortelSwitchConfig.ReportSetProgress( "", ++progress, progressMax );
			}
		}

		private void GetForwardConfig( string sConfigPath )
		{
			NetTableRecord recRdr = GetRdr( sCustNum );
			if ( recRdr == null )
			{
				DoLog( "Error", "RDR data not found" );
				return;
			}

			NetTableRecord recIxnotia = GetIxnotia( sCustNum );
			if ( recIxnotia == null )
			{
				DoLog( "Error", "IXNOTIA data not found" );
				return;
			}

			// These values go into static fields of NMTDataSet, so they are shared by every
			// customer loaded in the process; a missing RDR or IXNOTIA record leaves the previous
			// values in place.
			NMTDataSet.m_sRingNumber = recRdr.Get( 3735296 );
			// Enum.TryParse sets the field to the enum's default value when the text does not
			// parse.
			Enum.TryParse( recRdr.Get( 3342080 ), out NMTDataSet.m_eFNAD );
			Enum.TryParse( recRdr.Get( 3473152 ), out NMTDataSet.m_eFNAL );
			NMTDataSet.m_sATTDN = recIxnotia.Get( 3342080 );
		}

		public bool AddSet( NetTableRecord recSet, bool isBri, XmlDocument xdDBData )
		{
			string sType = "";

			// BRI records skip the type lookup, so sType stays empty when passed to
			// FilterOutSetType.
			if ( !isBri )
			{
				sType = GetAttributeValue( recSet, 1179393 );

				if ( sType.Length == 0 )
				{
					DoLog( "Error", "Set skipped, type not found"  );
					return false;
				}

				string sClass = "";
				sClass = GetAttributeValue( recSet, 18284289);
				GetCategory( sType, sClass );
			}

			// A filtered type returns false before the set is created, so its MCR keys are not
			// counted either.
			if ( FilterOutSetType( sType ) )
				return false;

			NortelSet nortelSet = new NortelSet( recSet, isBri, xdDBData );
			lSets.Add( nortelSet );

			AddMcrDns( recSet );

			return true;
		}

		private void AddMcrDns( NetTableRecord recSet )
		{
			// Each key string that starts with "MCR " has its DN in the second space-separated
			// token. For example, two sets each with an "MCR 4100" key leave entry 4100 with count
			// 2.
			List<string> keyStrings = GetNodesFromBaseNode( recSet, SUB_KEY_FIDS, false );
			foreach ( string keyString in keyStrings )
			{
				if ( keyString.StartsWith( "MCR " ) )
				{
					string[] sParts = keyString.Split(' ');
					string sMcrDn = sParts[1];
					MCR mcr = lMcrDns.Find(x => x.DN.Equals(sMcrDn));
					if (mcr == null)
					{
						lMcrDns.Add(new MCR(sMcrDn));
					}
					else
						mcr.IncrCount();
				}
			}
		}

		public int GetTotalSets(eSetCategory eCategory )
		{
			return lSets.Count( x => x.eCategory == eCategory );
		}

		public int GetAgentTypeTotals(eAgentType eAgent )
		{
			int count = 0;
			foreach ( NortelSet nSet in lSets )
			{
				// Counts sets by the type of their ACDSet, so every NortelSet here must have a
				// non-null ACDSet.
				if ( nSet.ACDSet.eType == eAgent )
					count++;
			}
			return count;
		}

		public void AddSetsToCustConfig( string sConfigPath )
		{

			List<NetTableRecord> recsMatchingCust = GetSets( sCustNum );

			// When the "cs tnb" query finds nothing, the "cs small tnb" records are used instead.
			if ( recsMatchingCust.Count == 0 )
			{
				DoLog( "Warning", "No sets found in 'cs tnb'. Trying 'cs small tnb'" );
				recsMatchingCust = GetOldSets( sCustNum );
			}
			int progress = 0, progressMax = recsMatchingCust.Count;
			if ( progressMax != 0 )
			{
				NortelSwitchConfig.ReportSetProgress( "Loading Sets", progress, progressMax );

				XmlDocument xdDbList = null;
				// DBData.xml is read from sConfigPath only when an NMT database path is
				// configured. If Load fails, xdDbList stays as the empty XmlDocument created just
				// before it, not null.
				if (!string.IsNullOrEmpty( NMTConfig.Instance.NMTDatabaseFilePath ))
				{
				try
				{
					string sDBconfig = Path.Combine(sConfigPath, "DBData.xml");
					DoLog("Info", "Loading FKL database " + sDBconfig);
						xdDbList = new XmlDocument();
						xdDbList.Load( sDBconfig );
					}
					catch ( FileNotFoundException )
					{
						DoLog( "Error", "No FKL will be migrated: DBData.xml file not found" );
					}
					catch ( Exception ex )
					{
						DoLog( "Error", "No FKL will be migrated: " + ex.Message );
					}
				}

				foreach ( NetTableRecord recSet in recsMatchingCust )
				{
					// The bool result is ignored; skipped sets only leave a log entry.
					AddSet( recSet, false, xdDbList );

					NortelSwitchConfig.ReportSetProgress( "", ++progress, progressMax );
				}
			}
		}

		public void AddBRIsToCustConfig()
		{
			List<NetTableRecord> recsMatchingCust = GetBRIs( sCustNum );

			int progress = 0, progressMax = recsMatchingCust.Count;
			if ( progressMax != 0 )
			{
				NortelSwitchConfig.ReportSetProgress( "Loading BRI Sets", progress, progressMax );
				foreach ( NetTableRecord recSet in recsMatchingCust )
				{
					AddSet( recSet, true, null );
					NortelSwitchConfig.ReportSetProgress( "", ++progress, progressMax );
				}
			}
		}

		private eDnbType GetDnbType( string sType )
		{
			// The checks run in order: endpoint types first, then ACID, PARK and IXNOTIA. CDP is
			// counted in totalCDP but still falls through to NORTEL_UNKNOWN along with any other
			// type.
			if (sType.Equals( "SL1" ) || 
				sType.StartsWith( "MIX" ) ||
				sType.Equals("L500") ||     // Line Card
				sType.Contains("W500") ||
				sType.Equals("BRI") ||
				sType.Equals("500") )     // Supported as fls
				return eDnbType.NORTEL_DNB_ENDPT;           // all phones with TNs
			if ( sType.Equals( "ACID" ) )
				return eDnbType.NORTEL_DNB_ACD;             // hunt group
			if (sType.Equals("PARK"))
				return eDnbType.NORTEL_DNB_PARK;            // PARK types
			if ( sType.Equals( "IXNOTIA" ) )
				return eDnbType.NORTEL_DNB_ATTENDANT;       // operator consoles
			if (sType.Equals("CDP"))
				totalCDP++;
				
			return eDnbType.NORTEL_UNKNOWN;
		}

		public void AddDNBsToCustConfig()
		{
			List<NetTableRecord> recsMatchingCust = GetDNBs( sCustNum );

			int progress = 0, progressMax = recsMatchingCust.Count;
			if ( progressMax != 0 )
			{
				NortelSwitchConfig.ReportSetProgress( "Loading Extensions", progress, progressMax );
				foreach ( NetTableRecord recDnb in recsMatchingCust )
				{
					AddDNB( recDnb );
					NortelSwitchConfig.ReportSetProgress( "Loading Extensions", ++progress, progressMax );
				}
                // Taken only when at least one DNB record exists; otherwise lDnbs_NotAssigned
                // stays null.
                lDnbs_NotAssigned = new List<NortelDnb>( this.lDnbs );
			}
		}

		public void AddDNB( NetTableRecord rec )
		{
			string sDN;
			string sDNB_TYPE = GetAttributeValue( rec, 1244928 );
			eDnbType eDtype = GetDnbType( sDNB_TYPE );
			List<string> nodesList;
			switch ( eDtype )
			{
			case eDnbType.NORTEL_UNKNOWN:
				// Some DNB types we do not care about. If another one pops up, then
				// we will have to deal with it.
				SetNotMigrated(rec, "Unknown DNB type" );
				break;

			case eDnbType.NORTEL_DNB_ATTENDANT:
				// Do not migrate
				// so do nothing, but just count the number of them
				nodesList = GetNodesFromBaseNode( rec, SUB_TN_FIDS, false );
				foreach ( string subTN in nodesList )
				{
					this.totalAttendants++;
				}
				SetNotMigrated(rec, "Attendant DNB type" );
				break;

			case eDnbType.NORTEL_DNB_ACD:
				sDN = GetAttributeValue( rec, 1179392 );

				// It is with only one subTN with ACD set and VDM board will
				// create virtualized Proset. No way to join them
				nodesList = GetNodesFromBaseNode( rec, SUB_TN_FIDS, false );
				// An ACD DN is kept only with exactly one TN. That TN is cut to the standard TN
				// length and stored with key "00".
				if ( nodesList.Count != 1 )
				{
					SetNotMigrated(rec, "ACD DNB type with more that one TN" );
					break;
				}
				string sAcdTN = nodesList [0];
				InfoTnKey( ref sAcdTN);
				NortelDnb acdDNB = new NortelDnb( sDN, sAcdTN, sDNB_TYPE, "00" );
				lDnbs.Add( acdDNB );
				break;

			case eDnbType.NORTEL_DNB_PARK:
				// Do not migrate
				sDN = GetAttributeValue( rec, 1179392 );
				// The first park DN seen becomes the start extension, and every park DNB record
				// adds one to the count.
				if (String.IsNullOrEmpty(this.startParkExt))
				{
					this.startParkExt = sDN;
				}
				this.parkExtCnt++;
				SetNotMigrated(rec, "Park DNB type" );
				break;

			case eDnbType.NORTEL_DNB_ENDPT:
				sDN = GetAttributeValue( rec, 1179392 );
				string sNAME = GetAttributeValue( rec, 1376000 ); // eg SURNAME, FIRST NAME
				// The name splits at the first ", " only. With "SMITH, JOHN" and a DOT flag
				// starting "FIRST", sFN is "SMITH" and sLN "JOHN"; any other flag swaps them.
				string[] sNames = sNAME.Split( new string[] { ", " }, 2, StringSplitOptions.None );
				string sName1 = sNames[0];
				string sName2 = "";
				if ( sNames.Length == 2 )
					sName2 = sNames[1];

				string sDOTflag = GetAttributeValue( rec, 1507072 );
				sDOTflag = sDOTflag.Split( ',' )[0];
				string sFN = "";
				string sLN = "";
				if ( sDOTflag.Equals( "FIRST" ) )
				{
					sFN = sName1;
					sLN = sName2;
				}
				else
				{
					sFN = sName2;
					sLN = sName1;
				}
				nodesList = GetNodesFromBaseNode(rec, SUB_TN_FIDS, false);
				this.NumExts++;
				MixTypeBridging Bridging = new MixTypeBridging(sDNB_TYPE);
				bool bHasMarpUpdate = false;
				// Build a entry for each TN node and note the type (200,210, etc)
				foreach ( string subTN in nodesList )
				{
					string sSubTnType = GetSubTnType( subTN );
					string sKeyNum = "";
					bool isMarp;
					string sSubTN = "";

					InfoTnKey( subTN, ref sSubTN, ref sKeyNum, out isMarp );

					// A sub-TN with neither a "(type)" token nor a KEY is treated as analog type
					// "500" before filtering.
					if ( IsAnalog( sSubTnType, sKeyNum ) )
						sSubTnType = "500";

					if ( FilterOutSetType( sSubTnType ) )
					{
						// Matching DNB might need to be switched to coverage-only
						if ( isMarp )
							bHasMarpUpdate = true;
						continue;
					}

					// Bridging is settled from the whole TN list on the first TN that passes the
					// filter; later calls return at once because bComplete is then set.
					DefineBridging(nodesList, ref Bridging);
					AddTnToDnb(sDN, sFN, sLN, subTN, Bridging);
				}
				// If we need to change a DNB to a coverage-only DNB do it now.
				if ( bHasMarpUpdate || !NMTDataSet.m_bMARP)
				{
					NortelDnb dnb = lDnbs.LastOrDefault( x => x.DN.Equals( sDN ) );
					if ( dnb != null )
						dnb.IsMARP = true;
				}
				break;

			}
		}

		private void SetNotMigrated(NetTableRecord rec, string sReason)
		{
			string sDN = GetAttributeValue(rec, 1179392);
			string sTN = "";
			// TNs are joined with a trailing space after each one, such as "A B ". The reason text
			// is not stored, and only the first record for a DN is kept.
			List<string> nodesList = GetNodesFromBaseNode(rec, SUB_TN_FIDS, false);
			foreach (string subTN in nodesList)
			{
				sTN += subTN + " ";
			}

			if (!this.dNortelSetsNotMigrated.ContainsKey(sDN))
				this.dNortelSetsNotMigrated.Add(sDN, sTN);
		}

		private void AddTnToDnb(string sDN, string sName1, string sName2, string sSubTN, MixTypeBridging Bridging)
		{
			string sSubTnType = GetSubTnType( sSubTN );
			string sTN = "";
			string sKeyNum = "";
			bool isMarp;

			InfoTnKey( sSubTN, ref sTN, ref sKeyNum, out isMarp );

			// Analog TNs get key "00" so they match the single-key entries made for ACD DNs.
			if ( IsAnalog( sSubTnType, sKeyNum ) )
				sKeyNum = "00";

			NortelDnb nDnb = new NortelDnb(sDN, sTN, sKeyNum, isMarp, sName1, sName2, Bridging.sType);
			lDnbs.Add( nDnb );

		}

		private void InfoTnKey(ref string sTN)
		{
			// A TN already at the standard length is left as is. Otherwise the first
			// NORTEL_TN_LENGTH characters are kept, or "" when the text is not longer than that.
			if ( sTN.Length == NORTEL_TN_LENGTH )
				return;
			string dummy1 = "";
			bool dummy2;
			string sNewTN = "";
			InfoTnKey( sTN, ref sNewTN, ref dummy1, out dummy2 );
			sTN = sNewTN;
		}

		private void InfoTnKey( string sInfo, ref string sTN, ref string sKey, out bool bMARP )
		{
			// Description: Analyze details (TN, key, MARP) received from Group
			// 
			// Inputs:      sInfo:  DN details from Relation table
			//
			// Outputs:     sTN:    (string) 11-character TN (0-filled)
			//                      This parameter contains string.empty if not found.
			//              sKey:   (strint) at least 2-character key
			//                      This parameter contains string.empty if not found.
			//              bMARP:  ( bool) PPM TRUE - coverage only
			//
			// Notes:       Format is as follows:
			//                    <TN> DES <DES> KEY <KEY> STN <STN> MARP

			int idx = 0;

			// The TN is taken only when the text is strictly longer than the TN length; otherwise
			// sTN keeps whatever the caller passed in.
			if ( sInfo.Length - idx > NORTEL_TN_LENGTH )
				sTN = sInfo.Substring( idx, NORTEL_TN_LENGTH );
			int idxDes =  sInfo.IndexOf( "DES" );
			idx = sInfo.IndexOf( "KEY" );
			// KEY and MARP are read only when they appear before DES. With no DES, IndexOf gives
			// -1 and neither is read, leaving sKey unchanged and bMARP false.
			if ( idx > 0 && idx < idxDes )
			{
				idx += "KEY".Length + 1;
				if ( sInfo.Length - idx > NORTEL_DNB_KEY_LENGTH )
					sKey = sInfo.Substring( idx, NORTEL_DNB_KEY_LENGTH );
			}

			// Do we want to look for marp? If not, nop mind.
			if ( !NMTDataSet.m_bMARP)
			{
				bMARP = false;
				return;
			}
			idx = sInfo.IndexOf( "MARP" );
			if ( idx > 0 && idx < idxDes )
			{
				bMARP = true;
				return;
			}
			bMARP = false;
		}

		private void DefineBridging(List<string> sTNs, ref MixTypeBridging Bridging)
		{
			// Bridging is decided once per DN; bComplete stops later calls from repeating the
			// scan.
			if ( Bridging.bIsMix && !Bridging.bComplete )
			{
				string sTN = "";
				string sKey = "";
				List<string> sTN500s = new List<string>();

				foreach ( string sSubTN in sTNs )
				{
					bool bMarp;
					InfoTnKey( sSubTN, ref sTN, ref sKey, out bMarp );

					// Key "00" with MARP, or any key with MARP, turns off abrdg and ends the scan
					// at once. Key "00" without MARP marks a multi-key set, and any key at all
					// clears bAllAnalog.
					if (sKey == "00")
                    {
						if (bMarp)
                        {
							Bridging.bUseAbrdg = false; // 500 DN with matp
							break;
                        }
						Bridging.bIsMultiKeySet = true;
					}	

					if ( sKey.Length > 0 )
					{
						Bridging.bAllAnalog = false;
						if ( bMarp)
                        {
							Bridging.bUseAbrdg = false; // KEY 01 set with matp
							break;
						}
					}

					// A TN seen twice in the same DN only logs a warning; it does not change the
					// chosen bridging.
					if (!sTN500s.Contains( sTN ))
						sTN500s.Add(sTN);
					else
						DoLog( "Warning", String.Format( "Verify bridging configuration associated with TN {0} - key {1}", sTN, sKey) );

				}

				if ( Bridging.bUseAbrdg )
				{
					Bridging.eBridging = eUseBridgingType.CM_ABRDG; // Default to abrdg
					// The special cases apply only to exactly two TNs, and all-analog is checked
					// second, so it wins. Example: one TN with KEY 00 and one without KEY gives
					// bIsMultiKeySet true and bAllAnalog false, so CM_SWITCH_PRIME.
					if ( sTNs.Count == 2 )
					{
						if ( Bridging.bIsMultiKeySet )
							Bridging.eBridging = eUseBridgingType.CM_SWITCH_PRIME;	// Have a multi-key set, so make it work with brdgs
						if ( Bridging.bAllAnalog )
							Bridging.eBridging = eUseBridgingType.CM_ANALOGS_ONLY;	// All sets are analog, make it work with abrdg.
					}

				}
				else
				{
					Bridging.eBridging = eUseBridgingType.CM_BRDG;
				}
				Bridging.bComplete = true;
			}
		}

		private bool IsAnalog( string sType, string sKeyNum )
		{
			// Only an empty type together with an empty key counts as analog; a key with no type,
			// or a type with no key, does not.
			if ( string.IsNullOrEmpty( sType ) && string.IsNullOrEmpty( sKeyNum ) )
				return true;
			return false;
		}

		private void HandleMixTypeDNs( string TnType, NortelDnb nortelDnb, MixTypeBridging Bridging )
		{
			bool bIsAnalog = IsAnalog( TnType, nortelDnb.KeyNum );

			bool isMainBridgingKey = bIsAnalog || nortelDnb.KeyNum.Equals( "00" );
			bool isChanged = false;

			switch ( Bridging.eBridging )
			{
			case eUseBridgingType.CM_SWITCH_PRIME:
				if ( bIsAnalog )
				{
					nortelDnb.Type += "-BrdgAppr";
					isChanged = true;
				}
				else
				{
					nortelDnb.Type += "-ForcedPrime";
				}
				break;

			case eUseBridgingType.CM_ANALOGS_ONLY:
				if ( !nortelDnb.IsMARP )
				{
					nortelDnb.Type += "-AbrdgAppr";
					isChanged = true;
				}
				break;

			case eUseBridgingType.CM_ABRDG:
				nortelDnb.Bridging = "abrdg-appr";
				if ( !nortelDnb.IsMARP )
				{
					if ( isMainBridgingKey )
					{
						nortelDnb.Type += "-AbrdgAppr";
						isChanged = true;
					}
				}
				break;

			case eUseBridgingType.CM_BRDG:
				if ( !nortelDnb.IsMARP )
				{
					if ( isMainBridgingKey )
					{
						nortelDnb.Type += "-BrdgAppr";
						isChanged = true;
					}
				}
				break;
			}

			// Need to save off DN to convert main NIPCA extenion from 2.0 to net address
			if ( isChanged )
				lMixDNtoChange.Add( nortelDnb.TN );
		}

		#region "Get data"

		public List<NortelSpeedCallList> GetSpeedLists()
		{
			// Returns the field itself, so changes made by a caller alter this object's list; the
			// other getters below work the same way.
			return lSpeedCallList;
		}

		public NortelSpeedCallList GetHotlineList()
		{
			return hotLineList;
		}

		public List<NortelSet> GetAllSets()
		{
			return lSets;
		}

		public List<NortelDnb> GetDNBs()
		{
			return lDnbs;
		}

		public void RemoveNortelSet( NortelSet nortelSet )
		{
			// Sets whose class contains "DVLA" are removed without being recorded; for others,
			// only the first record per DN is kept.
			lSets.Remove( nortelSet );
			// Need to track those sets we aren't migrating
			if ( ( !nortelSet.sCLS.Contains( "DVLA" )) && !this.dNortelSetsNotMigrated.ContainsKey(nortelSet.sDN))
				this.dNortelSetsNotMigrated.Add(nortelSet.sDN, nortelSet.sTN);
		}

		public void RemoveNortelDnb( NortelDnb nortelDnb )
		{
			// Requires AddDNBsToCustConfig to have assigned lDnbs_NotAssigned, which happens only
			// when DNB records were found.
			lDnbs.Remove( nortelDnb );
            lDnbs_NotAssigned.Remove( nortelDnb );
            if (!this.dNortelSetsNotMigrated.ContainsKey( nortelDnb.DN ))
                this.dNortelSetsNotMigrated.Add(nortelDnb.DN, nortelDnb.TN);
        }

        public List<NortelDnb> GetDNBs_NotAssigned()
        {
            return lDnbs_NotAssigned;
        }

        #endregion

		#region "Helpers"
		private int GetMultAppr()
		{
			return lDnbs.GroupBy( nortelDnb => nortelDnb.DN ).Select( nortelDnb => new { count = nortelDnb.Count(), nortelDnb.Key } ).Count( a => a.count > 1 );
		}

		private int GetSpecialMCRs()
		{
			return lMcrDns.Count( x => x.count > 9 );
		}

		private int GetOverszPickupGroups()
		{
			int ogrs = 0;
			foreach ( KeyValuePair<string, List<string>> pair in dRnpgTns )
			{
				if ( pair.Value.Count > 50 )
					ogrs++;
			}
			return ogrs;
		}

		public Dictionary<string, string> GetCustEvaluation()
		{
			// Builds a new dictionary on each call from the current lSets, so the counts reflect
			// any sets removed earlier.
			return new Dictionary<string, string>()  
			{
				{ANALOG_TOTAL, GetTotalSets(eSetCategory.NORTEL_ANALOG ).ToString()}, 
				{DIGITAL_TOTAL, GetTotalSets(eSetCategory.NORTEL_DIGITAL ).ToString()}, 
				{IP_TOTAL, GetTotalSets(eSetCategory.NORTEL_IP ).ToString()}, 
				{VIRTUAL_TOTAL, GetTotalSets(eSetCategory.NORTEL_VIRTUAL ).ToString()},
				{TOTAL_ACD_SUPERVISORS, GetAgentTypeTotals(eAgentType.NORTEL_SUPERVISOR ).ToString()},
				{TOTAL_ACD_AGENTS, GetAgentTypeTotals(eAgentType.NORTEL_AGENT ).ToString()},
				{TOTAL_ACD_CALLPILOT, GetAgentTypeTotals(eAgentType.NORTEL_CALL_PILOT ).ToString()},
				{TOTAL_ACD_ICB, GetAgentTypeTotals(eAgentType.NORTEL_INT_CONF_BRIDGE ).ToString()}
			};
		}

		private string GetSubTnType( string sSubTN )
		{
			string sSubTnType = "";

			if (!String.IsNullOrWhiteSpace(sSubTN))
	        {
				// The last space-separated token containing both "(" and ")" wins, with the outer
				// parentheses trimmed; "A B (500)" gives "500" and a string without such a token
				// gives "".
				foreach (string sSubstring in sSubTN.Split(' '))
				{
					if (sSubstring.Contains("(") && sSubstring.Contains(")"))
					{
						sSubTnType = sSubstring.TrimStart('(');
						sSubTnType = sSubTnType.TrimEnd(')');
					}
				}
			}

			return sSubTnType;
		}
		#endregion

	}
}
