using Galdevia.ProVision.Common.CommonModel;
using System;
using System.Collections.Generic;

namespace Galdevia.ProVision.NMT.Data {
	public class BaseNortel : NMTDataSet {
		public const int NORTEL_TN_LENGTH = 11;
		public const int NORTEL_DNB_KEY_LENGTH = 2;
		public const string EMPTY_STRING = "";
		public enum eAgentType { NORTEL_NONE, NORTEL_UNKNOWN, NORTEL_CALL_PILOT, NORTEL_INT_CONF_BRIDGE, NORTEL_AGENT, NORTEL_SUPERVISOR };
		public enum eDnbType { NORTEL_UNKNOWN, NORTEL_DNB_ENDPT, NORTEL_DNB_ACD, NORTEL_DNB_PARK, NORTEL_DNB_ATTENDANT };
		/// <summary>
		/// NORTEL_UNKNOWN is -1, so NORTEL_ANALOG is 0. Code that stores or compares the numeric
		/// values depends on this order.
		/// </summary>
		public enum eSetCategory { NORTEL_UNKNOWN = -1, NORTEL_ANALOG, NORTEL_DIGITAL, NORTEL_IP, NORTEL_IP_ACD_AGN, NORTEL_IP_ACD_SPV, NORTEL_CALLPILOT, NORTEL_ICB, NORTEL_UEXT, NORTEL_PC_CLIENT, NORTEL_BRI, NORTEL_UEXT_SIP, NORTEL_UEXT_MOBX, NORTEL_UEXT_MOB, NORTEL_UEXT_OCS, NORTEL_VIRTUAL };
		/// <summary>
		/// Indexed by eAgentType, so the entries must stay in the enum's order and count.
		/// </summary>
		protected readonly string[] AGENT_TYPE = { "None", "CC-Unknown", "CallPilot", "Int. Conf. Bridge", "CC-Agent", "CC-Supervisor" };
		/// <summary>
		/// Maps each table name to the field holding its customer number, for GetCustRecords. The
		/// name must match the key used in Cs1kTables.
		/// </summary>
		protected Dictionary<string, int> CUST_FIDS = new Dictionary<string, int> {
			{"cs acd",			1113856},
			{"cs ixnotia",			3211008},
			{"cs bri",			1244928},		// S0 Data Customer Number
			{"cs cdn",			1113856},
			{"cs dnb",			1113856},
			{"cs idc",			1113856},		// This table is a single record
			{"cs ltm mber",		1113856},
			{"cs nctl",			1113856},		// aliased table for cs nctl cust
			{"cs nctl cust",	1113856},
			{"cs rdb",			1113856},
			{"cs rlb",			1244928},		// customer number
			{"cs rdr",			3211008},
			{"cs tnb",			1113856},
			{"cs small tnb",	1113856}
		};
		protected readonly int[] SUB_FTR_FIDS = new int[] {
			18153216,
			18153217,
			18153218
		};
		/// <summary>
		/// The order of this array is the key order. One FID value is skipped between the cs tnb:24
		/// entry and the next.
		/// </summary>
		protected readonly int[] SUB_KEY_FIDS = new int[] {
			18218752,																		// cs tnb:04
			18218753,
			18218754,
			18218755,
			18218756,
			18218757,
			18218758,
			18218759,
			18218760,
			18218761,
			18218762,
			18218763,
			18218764,
			18218765,
			18218766,
			18218767,
			18218768,
			18218769,																		// cs tnb:10
			18218770,
			18218771,
			18218772,
			18218773,
			18218774,
			18218775,
			18218776,																		// cs tnb:17
			18218777,
			18218778,
			18218779,
			18218780,
			18218781,
			18218782,
			18218783,																		// cs tnb:24
			18218785,
			18218786,
			18218787,
			18218788,
			18218789,
			18218790,																		// cs tnb:30
			18218791,
			18218792,
			18218793,
			18218794,
			18218795,
			18218796,
			18218797,
			18218798,																		// cs tnb:38
			18218799,
			18218800,
			18218801,
			18218802,
			18218803,
			18218804,																		// cs tnb:44
			18218805,
			18218806,
			18218807,
			18218808,
			18218809,
			18218810,
			18218811,																		// cs tnb:51
			18218812,
			18218813,
			18218814,
			18218815,
			18218816,
			18218817,
			18218818,
			18218819,																		// cs tnb:59
			18218820,
			18218821,
			18218822,
			18218823,
			18218824,
			18218825,
			18218826,
			18218827,																		// cs tnb:67
			18218828,
			18218829,
			18218830,
			18218831,
			18218832,
			18218833,
			18218834,
			18218835,																		// cs tnb:75
			18218836,
			18218837,
			18218838
		};

		/// <summary>
		/// Each code is padded with spaces on both sides, presumably for whole-word matching inside
		/// a space-separated class-of-service string.
		/// </summary>
		public readonly string[] CLS_ANA = { " CNDA ", " CNDD ", " MWA ", " MWD ", " WTA ", " WTD ", " DIP ", " DTN ", " LPA ", " LPD ", " CNUD ", " CNUA ", " CNUS ", " CNAA ", " ONS ", " OPS " };                                //cleared on setALOGcls in UX file
		/// <summary>
		/// " WTA " appears twice. Any loop over this array visits it twice.
		/// </summary>
		public readonly string[] CLS_DIG = { " HFA ", " HFD ", " CNDA ", " CNDD ", " ADD ", " DDS ", " TDD ", " NDD ", " MWA ", " MWD ", " LNA ", " LND ", " WTA ", " WTD ", " GRLA ", " GRLD ", " CRPA ", " CRPD ", " AAA ", " VCE ", " WTA ", " FLXA ", " NAIA " };//cleared on setDIGcls in UX file
		public readonly string[] CLS_IP = { " HFA ", " HFD ", " CNDA ", " CNDD ", " ADD ", " DDS ", " TDD ", " NDD ", " MWA ", " MWD ", " LNA ", " LND ", " CCSA ", " CCSD ", " MUTD ", " MUTA ", " VOLA ", " VOUA ", " DVLA ", " AAA ", " NAIA " };

		private struct m_Set {
			// Digital
			// 500 DCS BCS SCS CARD CARDMLT CARDSLT MCU MIX MPORTBL OOSMLT OOSSLT OPTELR PRI R232 R422 T2SS TDA

			// Key
			// 2001 2002 2004 2006 2008 2016 2216 2317 2616

			// IP
			// 1050 1050PC 1110 1120 1130 1140 1145 1150 1160 1165 1210 1220 1230 1535

			// UEXT
			// UEXT
			public string sSetType;
			public eSetCategory setCategory;
			public bool bDeviceAdaperMigration;

			public m_Set(string sType, eSetCategory eCategory, bool bDeviceAdaper) {
				sSetType = sType;
				setCategory = eCategory;
				bDeviceAdaperMigration = bDeviceAdaper;
			}
		}
		/// <summary>
		/// The first match wins in every lookup, so a duplicate type string would shadow later
		/// entries. The third value is the device-adapter flag that decides, through
		/// FilterOutSetType, whether the type migrates when MigrateAll is off.
		/// </summary>
		private m_Set[] m_sets = {
			new m_Set("500", eSetCategory.NORTEL_ANALOG, true),
			new m_Set("CARDSLT", eSetCategory.NORTEL_ANALOG, false),
			new m_Set("OOSSLT", eSetCategory.NORTEL_ANALOG, false),
			new m_Set("2006", eSetCategory.NORTEL_DIGITAL, true),
			new m_Set("2008", eSetCategory.NORTEL_DIGITAL, true),
			new m_Set("2016", eSetCategory.NORTEL_DIGITAL, false),
			new m_Set("2216", eSetCategory.NORTEL_DIGITAL, true),
			new m_Set("2317", eSetCategory.NORTEL_DIGITAL, false),
			new m_Set("2616", eSetCategory.NORTEL_DIGITAL, true),
			new m_Set("3000", eSetCategory.NORTEL_DIGITAL, false),
			new m_Set("3901", eSetCategory.NORTEL_DIGITAL, true),
			new m_Set("3902", eSetCategory.NORTEL_DIGITAL, true),
			new m_Set("3903", eSetCategory.NORTEL_DIGITAL, true),
			new m_Set("3904", eSetCategory.NORTEL_DIGITAL, true),
			new m_Set("3905", eSetCategory.NORTEL_DIGITAL, true),
			new m_Set("1110", eSetCategory.NORTEL_IP, true),
			new m_Set("1120", eSetCategory.NORTEL_IP, true),
			new m_Set("1130", eSetCategory.NORTEL_IP, false),
			new m_Set("1140", eSetCategory.NORTEL_IP, true),
			new m_Set("1145", eSetCategory.NORTEL_IP, false),
			new m_Set("1150", eSetCategory.NORTEL_IP, true),
			new m_Set("1160", eSetCategory.NORTEL_IP, false),
			new m_Set("1165", eSetCategory.NORTEL_IP, true),
			new m_Set("1210", eSetCategory.NORTEL_IP, true),
			new m_Set("1220", eSetCategory.NORTEL_IP, true),
			new m_Set("1230", eSetCategory.NORTEL_IP, true),
			new m_Set("1535", eSetCategory.NORTEL_IP, false),
			new m_Set("2001", eSetCategory.NORTEL_IP, true),
			new m_Set("2002", eSetCategory.NORTEL_IP, true),
			new m_Set("2004", eSetCategory.NORTEL_IP, true),
			new m_Set("2007", eSetCategory.NORTEL_IP, true),
			new m_Set("2033", eSetCategory.NORTEL_IP, false),
			new m_Set("2050", eSetCategory.NORTEL_IP, true),
			new m_Set("2210", eSetCategory.NORTEL_IP, false),
			new m_Set("2211", eSetCategory.NORTEL_IP, false),
			new m_Set("2212", eSetCategory.NORTEL_IP, false),
			new m_Set("6120", eSetCategory.NORTEL_IP, false),
			new m_Set("6140", eSetCategory.NORTEL_IP, false),
			new m_Set("2001P2", eSetCategory.NORTEL_IP, true),
			new m_Set("2002P1", eSetCategory.NORTEL_IP, true),
			new m_Set("2002P2", eSetCategory.NORTEL_IP, true),
			new m_Set("2004P1", eSetCategory.NORTEL_IP, true),
			new m_Set("2004P2", eSetCategory.NORTEL_IP, true),
			new m_Set("I2001", eSetCategory.NORTEL_IP, true),
			new m_Set("I2002", eSetCategory.NORTEL_IP, true),
			new m_Set("I2004", eSetCategory.NORTEL_IP, true),
			new m_Set("I2050", eSetCategory.NORTEL_IP, true),
			new m_Set("2050PC", eSetCategory.NORTEL_PC_CLIENT, true),
			new m_Set("IPACD", eSetCategory.NORTEL_IP, false),
			new m_Set("UEXT", eSetCategory.NORTEL_UEXT, false),
			new m_Set("MPORTBL", eSetCategory.NORTEL_DIGITAL, false),
			new m_Set("DCS", eSetCategory.NORTEL_DIGITAL, false),
			new m_Set("CARD", eSetCategory.NORTEL_DIGITAL, false),
			new m_Set("CARDMLT", eSetCategory.NORTEL_DIGITAL, false),
			new m_Set("MCU", eSetCategory.NORTEL_DIGITAL, false),
			new m_Set("OOSMLT", eSetCategory.NORTEL_DIGITAL, false),
			new m_Set("PCA", eSetCategory.NORTEL_IP, false),
			new m_Set("R232", eSetCategory.NORTEL_DIGITAL, false),
			new m_Set("R422", eSetCategory.NORTEL_DIGITAL, false),
			new m_Set("VOLO", eSetCategory.NORTEL_IP, false),
		};
		public struct NortelLongLineAnalog {
			private eSetCategory e_Cat;
			private string s_TIMP;
			private string s_BIMP;
			private string s_CLS;

			public NortelLongLineAnalog(eSetCategory eSet) {
				e_Cat = eSet;
				s_TIMP = EMPTY_STRING;
				s_BIMP = EMPTY_STRING;
				s_CLS = EMPTY_STRING;
			}

			public eSetCategory eCat {
				get { return e_Cat; }
				set { e_Cat = value; }
			}

			public string sTIMP {
				get { return s_TIMP; }
				set { s_TIMP = value; }
			}

			public string sBIMP {
				get { return s_BIMP; }
				set { s_BIMP = value; }
			}

			public string sCLS {
				get { return s_CLS; }
				set { s_CLS = value; }
			}
		}

		public struct NortelACD {
			private string s_ACDN;
			private string s_ACID;
			private string s_Type;
			private eAgentType e_Type;
			private string s_SPID;
			private string s_AST;
			private string s_PRI;

			public NortelACD(eAgentType AgentType) {
				s_ACDN = EMPTY_STRING;
				s_ACID = EMPTY_STRING;
				s_Type = EMPTY_STRING;
				e_Type = AgentType;
				s_SPID = EMPTY_STRING;
				s_AST = EMPTY_STRING;
				s_PRI = EMPTY_STRING;
			}

			public string sACDN {
				get { return s_ACDN; }
				set { s_ACDN = value; }
			}

			public string sACID {
				get { return s_ACID; }
				set { s_ACID = value; }
			}

			public string sType {
				get { return s_Type; }
				set { s_Type = value; }
			}

			public eAgentType eType {
				get { return e_Type; }
				set { e_Type = value; }
			}

			public string sSPID {
				get { return s_SPID; }
				set { s_SPID = value; }
			}

			public string sAST {
				get { return s_AST; }
				set { s_AST = value; }
			}

			public string sPRI {
				get { return s_PRI; }
				set { s_PRI = value; }
			}
		}

		public enum eUseBridgingType { CM_NONE, CM_BRDG, CM_ABRDG, CM_SWITCH_PRIME, CM_ANALOGS_ONLY };
		protected struct MixTypeBridging {
			private bool b_IsMix;
			private string s_Type;
			private eUseBridgingType e_Bridging;
			private bool b_UseAbrdg;
			private bool b_IsMultiKeySet;
			private bool b_AllAnalog;
			private bool b_Complete;

			/// <summary>
			/// DNBtype must not be null. bIsMix is fixed here, because it has no setter, and stays
			/// true only for exactly "MIX". Abrdg and all-analog start as true, to be cleared as
			/// sets are found.
			/// </summary>
			public MixTypeBridging(string DNBtype) {
				e_Bridging = eUseBridgingType.CM_NONE;
				b_IsMix = DNBtype.Equals("MIX");
				s_Type = DNBtype;
				b_UseAbrdg = true;
				b_IsMultiKeySet = false;
				b_AllAnalog = true;
				b_Complete = false;
			}

			public bool bIsMix {
				get { return b_IsMix; }
			}

			public string sType {
				get { return s_Type; }
				set { s_Type = value; }
			}

			public eUseBridgingType eBridging {
				get { return e_Bridging; }
				set { e_Bridging = value; }
			}

			public bool bUseAbrdg {
				get { return b_UseAbrdg; }
				set { b_UseAbrdg = value; }
			}

			public bool bIsMultiKeySet {
				get { return b_IsMultiKeySet; }
				set { b_IsMultiKeySet = value; }
			}

			public bool bAllAnalog {
				get { return b_AllAnalog; }
				set { b_AllAnalog = value; }
			}

			public bool bComplete {
				get { return b_Complete; }
				set { b_Complete = value; }
			}
		}

		public BaseNortel() {
		}

		/// <summary>
		/// The output order follows iFids. With bAddBlank, the output always has one entry per FID,
		/// so positions stay aligned. Without it, missing or whitespace-only values are dropped and
		/// positions shift.
		/// </summary>
		public List<string> GetNodesFromBaseNode(NetTableRecord rec, int[] iFids, bool bAddBlank) {
			List<string> out_Nodes = new List<string>();
			foreach (int ifld in iFids) {
				if (rec.Has(ifld) && !string.IsNullOrWhiteSpace(rec.Get(ifld))) {
					out_Nodes.Add(rec.Get(ifld));        // If the FID that want exists, and it is not blank....
				}
				else {
					if (bAddBlank) {               // ...or, if we are to use blanks for invalid fields found...
						out_Nodes.Add(EMPTY_STRING);
					}
				}
			}
			return out_Nodes;
		}

		/// <summary>
		/// Unlike GetNodesFromBaseNode, whitespace values are returned as they are.
		/// </summary>
		public string GetAttributeValue(NetTableRecord rec, int iFid) {          // If, a particular FID is not found, just provide a "" in its place.  Don't beef up our data and break migration!
			if (rec.Has(iFid) == true) {
				return rec.Get(iFid);
			}
			return EMPTY_STRING;
		}

		/// <summary>
		/// Exact, case-sensitive match on the set type. Anything not listed returns NORTEL_UNKNOWN.
		/// sType and sUxty must not be null when those comparisons run.
		/// </summary>
		public eSetCategory GetCategory(string sType, string sUxty) {
			eSetCategory e = eSetCategory.NORTEL_UNKNOWN;

			// "ISDN/BRI" is not in m_sets, so it is matched here before the table lookup.
			if (sType.Equals("ISDN/BRI")) return eSetCategory.NORTEL_BRI;

			foreach (m_Set m_set in m_sets) {
				if (m_set.sSetType.Equals(sType)) {
					e = m_set.setCategory;
					break;
				}
			}

			// Only a UEXT base type is refined by its sUxty sub-type. An sUxty that matches none
			// of the tests leaves the category as plain NORTEL_UEXT. IPSP is tested with Contains,
			// so any sUxty holding it maps to PC client.
			if (e == eSetCategory.NORTEL_UEXT) {
				if (sUxty.Equals("SIPL") ||
					sUxty.Equals("SIPN") ||
					sUxty.Equals("SIP3")
				   ) e = eSetCategory.NORTEL_UEXT_SIP;
				else if (sUxty.Equals("MOBX")) e = eSetCategory.NORTEL_UEXT_MOBX;
				else if (sUxty.Equals("FMCL")) e = eSetCategory.NORTEL_UEXT_MOB;
				else if (sUxty.Equals("TLSV")) e = eSetCategory.NORTEL_UEXT_OCS;
				else if (sUxty.Contains("IPSP")) e = eSetCategory.NORTEL_PC_CLIENT;
			}

			return e;
		}

		/// <summary>
		/// Returns the first matching entry's flag. Unlisted types give false.
		/// </summary>
		public bool IsDeviceAdapterFlag(string sType) {
			bool b = false;

			foreach (m_Set m_set in m_sets) {
				if (m_set.sSetType.Equals(sType)) {
					b = m_set.bDeviceAdaperMigration;
					break;
				}
			}

			return b;
		}

		public bool FilterOutSetType(string sType) {
			// Unknown set types default to being filtered out.
			bool b = true;

			foreach (m_Set m_set in m_sets) {
				if (m_set.sSetType.Equals(sType)) {
					// Returns true (filter out) for any type not in m_sets, even when MigrateAll
					// is on. Known types are kept when MigrateAll is on or when their
					// device-adapter flag is true.
					b = !NMTConfig.Instance.MigrateAll && !m_set.bDeviceAdaperMigration;
					break;
				}
			}

			return b;
		}

		////
		// Get list of records from "cs tnb" table with specified customer number.
		////
		public List<NetTableRecord> GetSets(string sCustNum) {
			return GetCustRecords("cs tnb", sCustNum);
		}

		////
		// Get list of records from "cs small tnb" table with specified customer number.
		////
		public List<NetTableRecord> GetOldSets(string sCustNum) {
			return GetCustRecords("cs small tnb", sCustNum);
		}

		////
		// Get list of records from "cs bri" table with specified customer number.
		////
		public List<NetTableRecord> GetBRIs(string sCustNum) {
			return GetCustRecords("cs bri", sCustNum);
		}

		////
		// Get list of records from "cs acd" table with specified customer number.
		////
		public List<NetTableRecord> GetACDs(string sCustNum) {
			return GetCustRecords("cs acd", sCustNum);
		}

		////
		// Get list of records from "cs cdn" table with specified customer number.
		////
		public List<NetTableRecord> GetCDNs(string sCustNum) {
			return GetCustRecords("cs cdn", sCustNum);
		}

		////
		// Get list of records from "cs dnb" table with specified customer number.
		////
		public List<NetTableRecord> GetDNBs(string sCustNum) {
			return GetCustRecords("cs dnb", sCustNum);
		}

		////
		// Get single record from "cs supl" table with matching pilot DN value for given TN.
		////
		public NetTableRecord GetSupl(string sTN) {
			// GetTableRecords never returns null, so the null check only guards against later
			// changes.
			List<NetTableRecord> ltblrecSupl = GetTableRecords("cs supl");

			// The TN must contain a space. Only the text before the first space is compared with
			// the pilot DN field, and the first matching cs supl record is returned. A TN without
			// a space always yields null.
			if (sTN.Contains(" ") == true && ltblrecSupl != null) {
				string s = sTN.Split(' ')[0];
				const int FID_PILOT = 2162432;

				foreach (NetTableRecord ntrec in ltblrecSupl) {
					if (ntrec.Has(FID_PILOT) && ntrec.Get(FID_PILOT) == s) {
						return ntrec;
					}
				}
			}

			return null;
		}

		////
		// Get first record from "cs ixnotia" table with specified customer number.
		////
		public NetTableRecord GetIxnotia(string sCustNum) {
			// Only the first customer record is used. Any further cs ixnotia rows for the same
			// customer are ignored.
			List<NetTableRecord> ltblrec = GetCustRecords("cs ixnotia", sCustNum);

			if (ltblrec != null && ltblrec.Count >= 1) {
				return ltblrec[0];
			}

			return null;
		}

		////
		// Get first record from "cs rdr" table with specified customer number.
		////
		public NetTableRecord GetRdr(string sCustNum) {
			// Only the first cs rdr row for the customer is used.
			List<NetTableRecord> ltblrec = GetCustRecords("cs rdr", sCustNum);

			if (ltblrec != null && ltblrec.Count >= 1) {
				return ltblrec[0];
			}

			return null;
		}

		////
		// Get list of records from "cs idc" table with specified customer number.
		////
		public List<NetTableRecord> GetDigitConvTrees(string sCustNum) {
			return GetCustRecords("cs idc", sCustNum);
		}

		////
		// Get list of records from "cs rlb" table with specified customer number.
		////
		public List<NetTableRecord> GetRLIs(string sCustNum) {
			return GetCustRecords("cs rlb", sCustNum);
		}

		////
		// Get list of records from "cs nctl" table with specified customer number.
		////
		public List<NetTableRecord> GetNCTLs(string sCustNum) {
			return GetCustRecords("cs nctl", sCustNum);
		}

		////
		// Get list of records from "cs rdb" table with specified customer number.
		////
		public List<NetTableRecord> GetRoutes(string sCustNum) {
			return GetCustRecords("cs rdb", sCustNum);
		}

		////
		// Get list of records from "cs ltm mber" table with specified customer number.
		////
		public List<NetTableRecord> GetTrunks(string sCustNum) {
			return GetCustRecords("cs ltm mber", sCustNum);
		}

		////
		// Get reference to all records of "cs 1k" table specified.  If that table does
		// not appear in Cs1kTables, that is, it was not easily an option on the Load CS1K
		// Configuration from File screen in Element Manager, then return a null.
		////
		private List<NetTableRecord> GetTable(string sTableName) {
			// Returns null for a table that was not loaded. Callers that go through
			// GetTableRecords or GetCustRecords get an empty list instead.
			if (PvnCs1kSet.Instance.Cs1kTables.ContainsKey(sTableName)) {
				return PvnCs1kSet.Instance.Cs1kTables[sTableName];
			}

			return null;
		}

		////
		// Get copy of records in specified table.
		////
		protected List<NetTableRecord> GetTableRecords(string sTableName) {
			// The list is a new list holding the same record objects, so changing a record here
			// changes the loaded table.
			List<NetTableRecord> ltblrec = GetTable(sTableName);
			List<NetTableRecord> ltblrecOut = new List<NetTableRecord>();

			if (ltblrec != null) {
				foreach (NetTableRecord ntrec in ltblrec) {
					ltblrecOut.Add(ntrec);
				}
			}

			return ltblrecOut;
		}

		////
		// Get customer's copy of records in specified table.  Note, it only applies if the
		// "cs 1k table" has a single field used to hold the customer number.  If the
		// specified table does not have an CUST_FIDS entry, then just return all the
		// records.
		////
		protected List<NetTableRecord> GetCustRecords(string sTableName, string sCustNum) {
			List<NetTableRecord> ltblrec = GetTable(sTableName);
			int iFid = 0;
			// iFid stays 0 only when the table is unknown, and then it is never read, because the
			// loop takes the unfiltered branch.
			if (CUST_FIDS.ContainsKey(sTableName)) {
				iFid = CUST_FIDS[sTableName];
			}
			List<NetTableRecord> ltblrecOut = new List<NetTableRecord>();

			if (ltblrec != null) {
				foreach (NetTableRecord ntrec in ltblrec) {
					// Tables with no CUST_FIDS entry are returned whole, unfiltered by customer.
					// Keep the key spelled exactly as the table name, or filtering silently stops.
					if (!CUST_FIDS.ContainsKey(sTableName)) {
						ltblrecOut.Add(ntrec);
					}
					else if (ntrec.Has(iFid) && !string.IsNullOrWhiteSpace(ntrec.Get(iFid))) {
						// Throws on a non-numeric customer field rather than skipping the record,
						// so one malformed row stops the whole customer query. ExceptionHandled is
						// set first so the caller knows the error was already logged.
						string sRecCust = ntrec.Get(CUST_FIDS[sTableName]);
						try {
							int.Parse(sRecCust);
						} catch (Exception ex) {
							DoLog("Error", "Unexpected value '" + sRecCust + "' for CUST field found in '" + sTableName + "' table.");
							PvnCs1kSet.Instance.ExceptionHandled = true;
							throw ex;
						}
						// Record customer numbers are left-padded with zeros to the length of the
						// requested number before comparing, so "3" matches a request for "03".
						// The request itself is not padded, so "3" never matches a record holding
						// "03".
						if (sCustNum == sRecCust.PadLeft(sCustNum.Length, '0')) 
						{
							ltblrecOut.Add(ntrec);
						}
					}
				}
			}

			return ltblrecOut;
		}
	}
	public class CMStationButton {
		private char keyType;
		private int fid;
		private string feature;
		private bool isUsed;
		private string keyNum;

		public char KeyType {
			get { return keyType; }
		}

		public int Fid {
			get { return fid; }
		}

		public string Feature {
			get {
				return feature;
			}
			set {
				feature = value;
			}
		}

		public bool IsUsed {
			get { return isUsed; }
			set { isUsed = value; }
		}

		public string KeyNum {
			get { return keyNum; }
			set { keyNum = value; }
		}

		/// <summary>
		/// A button always starts unused. The key type, FID and key number cannot change after
		/// construction.
		/// </summary>
		public CMStationButton(char type, string feature, int fid, string keyNum) {
			keyType = type;
			Feature = feature;
			this.fid = fid;
			IsUsed = false;
			this.keyNum = keyNum;
		}

	}
}
