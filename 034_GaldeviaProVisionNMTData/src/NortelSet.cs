/*
 * Builds one telephone set from a network-table record. For a non-BRI record, the first
 * constructor reads the set type, the class-of-service features, the TN, expansion-module data,
 * and hunt and forwarding data. It then turns each non-blank key field into a NortelKey, filters
 * those keys and sorts them by key number. For a BRI record it skips all of that and sets only a
 * few ISDN attributes and the BRI category. The key loop depends on values filled earlier in the
 * same constructor: sFDN, SHUNT, ShortHunt and the space-padded feature string. The second
 * constructor makes a virtual set that holds a single SCR key on 00.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Galdevia.ProVision.NMT.Data
{
  using DATA = Galdevia.ProVision.Common.CommonModel.NetTableRecord;

  public class NortelSet : BaseNortel
  {
    private string SType;
    private string STN;
    private string SNCOS;
    private string SCLS;
    private string SSCPW;
    /// <summary>
    /// Highest key number that takes part in short-hunt grouping in the key loop; 0 turns the
    /// grouping off.
    /// </summary>
    private int ShortHunt;
    /// <summary>
    /// Both constructors create this with five empty entries.
    /// </summary>
    private string[] AShDn;
    private bool BVirtSHSet;

    private string SDN;
    private string SOrigDN;
    private string SName1;
    private string SName2;

    private NortelACD ACDset;
    private NortelLongLineAnalog LLANAset;
    private string SRnpg;

    private bool BDPUA;
    private bool BPOA;
    private bool BCLBA;

    /// <summary>
    /// Starts from GetCategory, but an ACD key in the key loop can replace it with an agent,
    /// supervisor, CallPilot or ICB category.
    /// </summary>
    private eSetCategory ECategory;
    /// <summary>
    /// Holds only the keys that survive the type filters in the key loop, sorted by numeric key
    /// number.
    /// </summary>
    private List<NortelKey> keys;

    /// <summary>
    /// The extension this set forwards to through a DCFW key or a PHANTOM forward; DCFWFlag starts
    /// as "n" and becomes "y" in the PHANTOM case.
    /// </summary>
    private string sDCFWExtension;
    private string sDCFWFlag;
    private string sInternalFDNExtension;
    private string sExternalFDNExtension;
    private string hotlineTo;

    /// <summary>
    /// The first comma-separated HGA value, kept only when it parses as a positive integer.
    /// </summary>
    private string SHUNT;
    /// <summary>
    /// Internal and external forwarding numbers filled by the FNA branch; the internal one comes
    /// from m_eFNAL and the external one from m_eFNAD.
    /// </summary>
    private string SInFDN;
    private string SExFDN;
    private string SCovNum1;
    private string SKEM;
    private string SMsgLampExt;
    private string SMLNG;
    private string SCFW;
    private string SSSU;

    public string sType { get { return this.SType; } }
    public string sTN { get { return this.STN; } }
    public string sNCOS { get { return this.SNCOS; } }
    public string sCLS { get { return this.SCLS; } set { this.SCLS = value; } }
    public string sSCPW { get { return this.SSCPW; } }
    public string sDN { get { return this.SDN; } set { this.SDN = value; } }
    public string sOrigDN { get { return this.SOrigDN; } set { this.SOrigDN = value; } }
    public string sName1 { get { return this.SName1; } set { this.SName1 = value; } }
    public string sName2 { get { return this.SName2; } set { this.SName2 = value; } }

    public NortelACD ACDSet { get { return this.ACDset; } }
    public NortelLongLineAnalog LLANASet { get { return this.LLANAset; } }
    public string sRnpg { get { return this.SRnpg; } }

    public bool bDPUA { get { return this.BDPUA; } }
    public bool bPOA { get { return this.BPOA; } }
    public bool bCLBA { get { return this.BCLBA; } }

    public eSetCategory eCategory { get { return this.ECategory; } }
    public List<NortelKey> Keys { get { return keys; } }
    public string DCFWExtension { get { return sDCFWExtension; } }
    public string DCFWFlag { get { return sDCFWFlag; } }
    public string InternalFDNExtension { get { return sInternalFDNExtension; } }
    public string ExternalFDNExtension { get { return sExternalFDNExtension; } }
    public string HotlineTo { get { return hotlineTo; } }
    public int shortHunt {
      get { return this.ShortHunt; }
      set { ShortHunt = value; }
    }
    public bool bVirtSHSet {
      get { return this.BVirtSHSet; }
      set { this.BVirtSHSet = value; }
    }

    public string[] aShDn {
      get { return this.AShDn; }
      set { this.AShDn = value; }
    }

    public string sHUNT { get { return this.SHUNT; } }
    public string sInFDN { get { return this.SInFDN; } }
    public string sExFDN { get { return this.SExFDN; } }
    public string sCovNum1 { get { return this.SCovNum1; } set { this.SCovNum1 = value; } }
    public string sKEM { get { return this.SKEM; } }
    public string sMsgLampExt { get { return this.SMsgLampExt; } set { this.SMsgLampExt = value; } }
    public string sMLNG { get { return this.SMLNG; } set { this.SMLNG = value; } }
    public string sCFW { get { return this.SCFW; } }
    public string sSSU { get { return this.SSSU; } set { this.SSSU = value; } }



    public NortelSet(DATA recSet, bool isBri, XmlDocument xdDBData)
    {
      // Filled from an "FDN nnnn" feature of a 500 set and read later by the FDN case of the FNA
      // branch.
      string sFDN = "";
      this.keys = new List<NortelKey>();

      this.sDCFWFlag = "n";
      this.sDCFWExtension = "";
      this.sInternalFDNExtension = "";
      this.sExternalFDNExtension = "";
      this.hotlineTo = "";

      this.SOrigDN = "";
      this.ShortHunt = 0;
      this.BVirtSHSet = false;
      this.AShDn = new string[5] { "", "", "", "", "" };

      this.SHUNT = "";
      this.SInFDN = "";
      this.SExFDN = "";
      this.SCovNum1 = "";
      this.SRnpg = "0";

      this.BDPUA = false;
      this.BPOA = false;
      this.BCLBA = false;
      this.SKEM = "";
      this.SMsgLampExt = "";
      this.SCLS = "";
      this.SSCPW = "";

      // Placeholder DN; nothing in this constructor replaces it.
      this.sDN = "0000";
      this.sName1 = "";
      this.sName2 = "";
      this.SMLNG = "";
      this.SCFW = "";

      this.ACDset = new NortelACD(eAgentType.NORTEL_NONE);
      this.LLANAset = new NortelLongLineAnalog(eSetCategory.NORTEL_UNKNOWN);

      // Read before the BRI split, so both kinds of set get it.
      SSSU = GetAttributeValue(recSet, (int)AttributeFidNumber.SSU2NEOV);

      // The RNP key chosen in the loop; it is added once, after the loop, so the sort places it by
      // its key number.
      NortelKey hoteyKey = null;

      if (!isBri)
      {
        // Passed to every NortelKey. When false, a HOT D key without a terminating DN throws, and
        // HOT I, U and L keys get an empty type so they are dropped.
        bool bKeyGroup = true;

        SType = GetAttributeValue(recSet, (int)AttributeFidNumber.SDSS1);
        SNCOS = GetAttributeValue(recSet, (int)AttributeFidNumber.NCOS);
        string s = GetAttributeValue(recSet, (int)AttributeFidNumber.DOT);

        ECategory = GetCategory(SType, s);

        if (ECategory == eSetCategory.NORTEL_ANALOG)
        {
          bKeyGroup = false;
        }

        SMLNG = GetAttributeValue(recSet, (int)AttributeFidNumber.SCSA2MDL);
        // Type 500 sets skip RNPG, so SRnpg keeps its default "0".
        if (!SType.Equals("500"))
        {
          SRnpg = GetAttributeValue(recSet, (int)AttributeFidNumber.RNPG);

          string sCOS = GetAttributeValue(recSet, (int)AttributeFidNumber.COS);
        }

        String sCLS_features = GetAttributeValue(recSet, (int)AttributeFidNumber.CLS);
        // Padding with spaces lets checks such as " HTA " match a token at the very start or end.
        // For example, "HTA FNA" becomes " HTA FNA ".
        sCLS_features = " " + sCLS_features + " ";

        if (ECategory == eSetCategory.NORTEL_ANALOG)
        {
          // Keeps only the category's known CLS entries that occur in the record, joined by
          // spaces; the result is trimmed once below.
          foreach (String sCLS_analog in CLS_ANA)
          {
            if (sCLS_features.Contains(sCLS_analog))
              SCLS += sCLS_analog.Trim() + " ";
          }
        }

        if (ECategory == eSetCategory.NORTEL_DIGITAL)
        {
          foreach (String sCLS_digital in CLS_DIG)
          {
            if (sCLS_features.Contains(sCLS_digital))
              SCLS += sCLS_digital.Trim() + " ";
          }
        }

        if (ECategory == eSetCategory.NORTEL_IP)
        {
          foreach (String sCLS_ip in CLS_IP)
          {
            if (sCLS_features.Contains(sCLS_ip))
              SCLS += sCLS_ip.Trim() + " ";
          }
        }

        SCLS = SCLS.Trim();

        STN = GetAttributeValue(recSet, (int)AttributeFidNumber.FLD1);

        // SCPW=
        SSCPW = GetAttributeValue(recSet, (int)AttributeFidNumber.SSCPW);

        // Takes "KEM" plus the next character. For example, " KEM2 " gives "KEM2", and a trailing
        // " KEM " gives "KEM" after the trim.
        if (sCLS_features.Contains("KEM"))
        {
          String sKEM = sCLS_features.Substring(sCLS_features.IndexOf("KEM"), 4);
          SKEM = sKEM.Trim();
        }

        // For these types the KBM and DMM counts override the CLS value: a positive KBM gives
        // "KBA", otherwise a positive DMM gives "DBA". A non-numeric count makes int.Parse throw.
        if (SType.Contains("3904") || SType.Contains("3905"))
        {
          var sKEMData = GetAttributeValue(recSet, (int)AttributeFidNumber.KBM);
          if (!string.IsNullOrWhiteSpace(sKEMData) && int.Parse(sKEMData) > 0)
          {
            SKEM = "KBA";
          }
          else
          {
            sKEMData = GetAttributeValue(recSet, (int)AttributeFidNumber.DMM);
            if (!string.IsNullOrWhiteSpace(sKEMData) && int.Parse(sKEMData) > 0)
            {
              SKEM = "DBA";
            }
          }
        }

        // A positive OBO count on these types sets the module to "AOM", overriding any earlier
        // value.
        if (SType.Contains("2216") || SType.Contains("2616"))
        {
          var sAOMData = GetAttributeValue(recSet, (int)AttributeFidNumber.OBO);
          if (!string.IsNullOrWhiteSpace(sAOMData) && int.Parse(sAOMData) > 0)
          {
            SKEM = "AOM";
          }
        }

        if (sCLS_features.Contains("POA"))
          BPOA = true;

        if(sCLS_features.Contains("CLBA"))
          BCLBA = true;

        // Each list position is one key, so an entry's index becomes its key number in the loop
        // below.
        List<string> fids = GetNodesFromBaseNode(recSet, SUB_KEY_FIDS, true);

        int buttonsInUse = 0;
        foreach (string fid in fids)
        {
          if (!string.IsNullOrWhiteSpace(fid))
            buttonsInUse++;
        }

        //
        // 500 sets CANNOT be migrated to sets with a key map type (non-OSSI)
        if (SType.Contains("500"))
        {
          // In a GF migration, HOT keys on 500 sets are parsed with the same rules as analog sets.
          if(NMTConfig.Instance.IsGfMigration)
            bKeyGroup = false;

          BPOA = true;

          List<string> fidsArr = GetNodesFromBaseNode(recSet, SUB_FTR_FIDS, true);

          string sMcrPrime = "";
          // An MCRA feature makes key 0 a multiple-call appearance; otherwise it is a single-call
          // appearance.
          if (sCLS_features.Contains("MCRA"))
            sMcrPrime = "MCR ";
          else
            sMcrPrime = "SCR ";

          // Key 0 becomes the prime DN appearance, for example "SCR 4000". These assignments up to
          // index 20 need fids to hold at least 21 entries, or they throw.
          fids[0] = sMcrPrime + GetAttributeValue(recSet, (int)AttributeFidNumber.DN);

          if (!NMTConfig.Instance.IsGfMigration)
          {   // 2216NS, etc.
            fids[1] = "CWT";
            fids[19] = "CFW";

            if (sCLS_features.Contains("XFA")) // multiple appearance DN
              fids[18] = "AO6";

            if (sCLS_features.Contains("XRA")) // ring again
              fids[20] = "RGA";
          }

          // A HOT entry or a SCU, SCC, SSC or SSU entry is placed on key 2, and a later match
          // replaces an earlier one. FDN, CFW and DCFW entries only set fields.
          foreach (string ftr in fidsArr)
          {
            if (ftr.Contains("HOT"))              
              fids[2] = ftr;
            else if (ftr.Contains("SCU") || ftr.Contains("SCC") || ftr.Contains("SSC") || ftr.Contains("SSU"))
              fids[2] = ftr;

            // Every entry that contains "FDN" is taken here, and a later FDN entry replaces an
            // earlier one.
            if (ftr.Contains("FDN"))
            {
              string[] fdnValues = ftr.Split(' '); // FDN nnnn
              sFDN = fdnValues.Length > 1 ? fdnValues[1] : "";
            }
            else if (NMTConfig.Instance.IsGfMigration && ftr.Contains("CFW "))
            {   // CFW nnnn ALL
              // In a GF migration a "DCFW " entry also contains "CFW ", so this branch takes it
              // and it never reaches the DCFW branch below.
              string[] vals = ftr.Split(' ');
              if (vals.Length > 2)
                SCFW = vals[2];
            }
            else if (ftr.Contains("DCFW "))
            {
              // The forward is recorded only when this TN's supplementary record has type PHANTOM.
              DATA supl = GetSupl(STN);
              if (supl != null && GetAttributeValue(supl, (int)AttributeFidNumber.SPTYP).Equals("PHANTOM")) // does this station forward to a PHANTOM
              {
                // For example, "DCFW ALL 4000" splits so that vals[2] is "4000".
                string[] vals = ftr.Split(' '); // DCFW {0}-{1}-{2} nnnn, DCFW ALL nnnn
                if (vals.Length > 2)
                {
                  this.sDCFWExtension = vals[2];
                  this.sDCFWFlag = "y";
                  DoLog("Warning", "TN " + STN + " is a PHANTOM that forwards to: " + sDCFWExtension);
                }
              }
            }
          }

          // LLANAset.sCLS is always set here, so the analog category depends only on both
          // impedance values being non-empty.
          if (sCLS_features.Contains("ONS") || sCLS_features.Contains("OPS"))
          {
            LLANAset.sTIMP = GetAttributeValue(recSet, (int)AttributeFidNumber.TIMP);
            LLANAset.sBIMP = GetAttributeValue(recSet, (int)AttributeFidNumber.BIMP);
            LLANAset.sCLS = sCLS_features.Contains("ONS") ? "ONS" : "OPS";

            if (!string.IsNullOrEmpty(LLANAset.sCLS) && !string.IsNullOrEmpty(LLANAset.sTIMP) && !string.IsNullOrEmpty(LLANAset.sBIMP))
              LLANAset.eCat = eSetCategory.NORTEL_ANALOG;

          }
        }

        if (sCLS_features.Contains(" HTA ")) //Hunt CLS
        {
          // A non-numeric HGD resets ShortHunt to 0. An empty HGD leaves the 0 set at the top of
          // the constructor.
          string sHnt = GetAttributeValue(recSet, (int)AttributeFidNumber.HGD);
          if (!string.IsNullOrEmpty(sHnt) && !int.TryParse(sHnt, out this.ShortHunt))
          {
            this.ShortHunt = 0;
          }
          int iHuntTest = 0;
          // For example, "4100,2" gives SHUNT "4100", while "0,2" leaves SHUNT empty.
          string[] HuntInfo = GetAttributeValue(recSet, (int)AttributeFidNumber.HGA).Split(',');
          if (Int32.TryParse(HuntInfo[0], out iHuntTest) && iHuntTest > 0)
          {
            SHUNT = HuntInfo[0];
          }
        }

        // Fills two slots, 0 from m_eFNAL and 1 from m_eFNAD. The source for each slot is the hunt
        // DN (SHUNT, or a positive HGA value), the attendant DN, or a positive sFDN. A slot stays
        // empty when its source has no value.
        if (sCLS_features.Contains(" FNA ")) //FNA CLS
        {
          int iShntFDN = 0;
          string[] SHuntFDN = { "", "" };
          NMTDataSet.eFNAtype[] eLD = { NMTDataSet.m_eFNAL, NMTDataSet.m_eFNAD };
          for (int i = 0; i < 2; i++ )
          {
            switch (eLD[i])
            {
              case NMTDataSet.eFNAtype.HNT: // hunt group
                if (string.IsNullOrEmpty(SHUNT))
                {
                  string[] HDNInfo = GetAttributeValue(recSet, (int)AttributeFidNumber.HGA).Split(',');
                  if (Int32.TryParse(HDNInfo[0], out iShntFDN) && iShntFDN > 0)
                  {
                    SHuntFDN[i] = HDNInfo[0];
                  }
                }
                else
                {
                  SHuntFDN[i] = SHUNT;
                }
                break;

              case NMTDataSet.eFNAtype.IXNOTIA: // attendant number
                if (!string.IsNullOrEmpty(NMTDataSet.m_sATTDN))
                {
                  SHuntFDN[i] = NMTDataSet.m_sATTDN;
                }
                break;

              case NMTDataSet.eFNAtype.FDN: // FDN based number
                if (Int32.TryParse(sFDN, out iShntFDN) && iShntFDN > 0)
                {
                  SHuntFDN[i] = sFDN;
                }
                break;
            }
            // When both types are the same, slot 1 copies slot 0 and the loop stops after its
            // first pass.
            if (NMTDataSet.m_eFNAD == NMTDataSet.m_eFNAL)
            {
              SHuntFDN[1] = SHuntFDN[0];
              break;
            }
          }
          this.SInFDN = SHuntFDN[0];
          this.SExFDN = SHuntFDN[1];
        }

        // kn counts blank positions too, so key numbers match list positions. For example,
        // position 5 becomes "05".
        int kn = -1;
        int SHchunk = 0;
        NortelKey keySHMarker = null;
        bool primeFlag = true;
        // Far below any key number, so the first short-hunt key always starts a new chunk.
        int shButtonLoc = -1000;
        XmlNode setNode = null;
        // xdDBData is optional. When it is given, a button label is looked up by this TN and the
        // two-digit key number.
        if (xdDBData != null)
          setNode = xdDBData.SelectSingleNode("//set[@TN='" + STN + "']");
        foreach (string key in fids)
        {
          kn++;

          if (!string.IsNullOrWhiteSpace(key))
          {
            string keyNum = kn.ToString().PadLeft(2, '0');
            string sInfo = "";
            string sName = "";
            string labelDB = "";

            ParseKey(key, ref sInfo, ref  sName);

            if (setNode != null)
            {
              XmlNode buttonNode = setNode.SelectSingleNode("button[@num='" + keyNum + "']");
              if (buttonNode != null)
                labelDB = buttonNode.InnerText;
            }

            try
            {
              // NortelKey wraps any parse failure in an "Invalid Key" exception, which the catch
              // below logs and rethrows.
              NortelKey mNewKey = new NortelKey(keyNum, sInfo, sName, bKeyGroup, labelDB);
              // For an ACD key, Data1 is the ACD DN and Data2 is the agent ID. An unknown or NONE
              // agent type leaves the category unchanged.
              if (mNewKey.Type.Equals("ACD"))
              {
                ACDset.sACDN = mNewKey.Data1;
                ACDset.sACID = mNewKey.Data2;
                ACDset.sSPID = GetAttributeValue(recSet, (int)AttributeFidNumber.ACDI);
                ACDset.sAST = GetAttributeValue(recSet, (int)AttributeFidNumber.ACST2);
                ACDset.sPRI = GetAttributeValue(recSet, (int)AttributeFidNumber.ACMAP);
                // This passes the filtered SCLS through the sCLS property, not the raw features,
                // so only CLS entries kept for the category are seen.
                GetAgentType(sCLS, sInfo, ref ACDset);
                switch (ACDset.eType)
                {
                  case eAgentType.NORTEL_AGENT:
                    ECategory = eSetCategory.NORTEL_IP_ACD_AGN;
                    break;

                  case eAgentType.NORTEL_SUPERVISOR:
                    ECategory = eSetCategory.NORTEL_IP_ACD_SPV;
                    break;

                  case eAgentType.NORTEL_CALL_PILOT:
                    ECategory = eSetCategory.NORTEL_CALLPILOT;
                    break;

                  case eAgentType.NORTEL_INT_CONF_BRIDGE:
                    ECategory = eSetCategory.NORTEL_ICB;
                    break;
                }
              }

              if (mNewKey.Type.Equals("SCR") ||
                mNewKey.Type.Equals("SCN") ||
                mNewKey.Type.Equals("MCR") ||
                mNewKey.Type.Equals("MCN"))
              {
                // Only the first appearance key in key order is marked as prime.
                if (primeFlag)
                {
                  mNewKey.Prime = true;
                  primeFlag = false;
                }

                // Keys numbered up to shortHunt form chunks of consecutive numbers. The first key
                // of each chunk is the marker, each key gets its position in the chunk, and the
                // marker's SHsize tracks the chunk length. With shortHunt 3 and keys 00, 01 and
                // 03: 00 starts a chunk at position 1, 01 becomes position 2 with size 2, and 03
                // starts a new chunk at position 1.
                if (shortHunt > 0 && Int16.Parse(keyNum) <= shortHunt)
                {
                  if ((Int16.Parse(keyNum) - shButtonLoc) != 1)
                  {
                    SHchunk = 0;
                    keySHMarker = mNewKey;
                  }

                  shButtonLoc = Int16.Parse(keyNum);
                  SHchunk++;
                  mNewKey.SHposition = SHchunk;
                  keySHMarker.SHsize = SHchunk;
                  mNewKey.ContactDnKey = keySHMarker;
                }
              }

              // DPU, GPU and CWT keys are kept only when the matching CLS is present; an emptied
              // type drops the key in the switch below.
              if ( mNewKey.Type.Equals("DPU"))
              {
                if (sCLS_features.Contains(" DPUA "))
                {
                  BDPUA = true;
                }
                else
                  mNewKey.Type = "";
              }

              if (mNewKey.Type.Equals("GPU")  && !sCLS_features.Contains(" GPUA "))
                mNewKey.Type = "";

              if (mNewKey.Type.Equals("CWT") && !sCLS_features.Contains(" SWA ") && !sCLS_features.Contains(" CWA "))
                mNewKey.Type = "";

              // Decides which keys go into the list. DCFW, FDN and RNP keys only set fields here,
              // and the chosen RNP key is added after the loop.
              switch (mNewKey.Type)
              {
                case "DCFW":
                  this.sDCFWExtension = mNewKey.Data1;

                  if (String.IsNullOrEmpty(this.sDCFWFlag))
                    this.sDCFWFlag = "y";

                  break;

                // The last FDN key sets the internal extension, while only the first FDN key fills
                // the external one.
                case "FDN":
                  this.sInternalFDNExtension = mNewKey.Data1;

                  if (String.IsNullOrEmpty(this.sExternalFDNExtension))
                    this.sExternalFDNExtension = mNewKey.Data1;
                  break;

                // Key 22 on the listed types replaces an earlier choice; otherwise the first RNP
                // key above key 0 wins.
                case "RNP":
                  //-------------------------------------
                  // Only the first RNP for a PUA station,
                  // unless it is F22 on certain sets...
                  //-------------------------------------
                  if (sCLS_features.Contains(" PUA ") && Int32.Parse(mNewKey.KeyNum) > 0 &&
                    (hoteyKey == null || (mNewKey.KeyNum.Equals("22") && 
                     (SType.Contains("2001") || SType.Contains("2002") || SType.Contains("2004") || SType.Contains("2007") ||
                     SType.Contains("2050") || SType.Contains("3903") || SType.Contains("3904") || SType.Contains("3905")))))
                    hoteyKey = mNewKey;
                  break;

                case "PRS":
                  // A PRS key on 24 is moved to 23 and may then share number 23 with another key.
                  if (mNewKey.KeyNum.Equals("24"))
                    mNewKey.KeyNum = "23";
                  keys.Add(mNewKey);
                  break;

                case "TRN":
                case "AO6":
                case "AO3":
                  keys.Add(mNewKey);
                  break;

                case "CFW":
                  keys.Add(mNewKey);
                  // Data1 may be "" when the key uses its implicit DN.
                  if (mNewKey.Data1 != null)
                    this.SCFW = mNewKey.Data1;
                  break;

                case "TRC":
                  if (sCLS_features.Contains("MCTA"))
                    keys.Add(mNewKey);
                  break;

                // Drops keys that had a blank type or whose type NortelKey or the checks above
                // cleared.
                case "":
                  break;

                // Any other type is kept, including types NortelKey only records without parsing
                // their data fields.
                default:
                  keys.Add(mNewKey);
                  break;
              }
            }
            catch (Exception e)
            {
              // The failure is logged with the TN and flagged on PvnCs1kSet, then rethrown, so
              // construction of the whole set fails.
              DoLog("Error", e.Message + " for " + sTN);
              PvnCs1kSet.Instance.ExceptionHandled = true;
              throw;
            }
          }
        } // end for each
        if (hoteyKey != null)
        {
          keys.Add(hoteyKey);
        }
        // Compares keys as numbers. A non-numeric KeyNum throws, and List.Sort is unstable, so
        // keys with equal numbers may end up in any order.
        keys.Sort(delegate (NortelKey x1, NortelKey x2)
        {
          return Int16.Parse(x1.KeyNum).CompareTo(Int16.Parse(x2.KeyNum));
        });
      } // end if not ISDNBRI

      // BRI sets keep an empty key list and overwrite SCLS with the ISDN CLS value.
      if (isBri)
      {

        SType = "ISDN/BRI";
        SNCOS = GetAttributeValue(recSet, (int)AttributeFidNumber.ISDNCOS);
        SCLS = GetAttributeValue(recSet, (int)AttributeFidNumber.ISDNCLS);
        STN = GetAttributeValue(recSet, (int)AttributeFidNumber.ISDNISSI);
        ACDset = new NortelACD(eAgentType.NORTEL_NONE);

        SRnpg = "0";
        ECategory = eSetCategory.NORTEL_BRI;
      }
    }

    /// <summary>
    /// Builds a virtual set with a given DN and names. SSSU is not assigned here, so sSSU returns
    /// null.
    /// </summary>
    public NortelSet(string sDN, string sName1, string sName2, string sType)
    {
      this.sDN = sDN;
      this.SType = sType;
      this.SNCOS = "";
      this.SCLS = "";
      this.SSCPW = "";
      this.ShortHunt = 0;
      this.BVirtSHSet = false;
      this.AShDn = new string[5] { "", "", "", "", "" };

      STN = "";
      ACDset = new NortelACD(eAgentType.NORTEL_NONE);
      LLANAset = new NortelLongLineAnalog(eSetCategory.NORTEL_UNKNOWN);
      SRnpg = "0";

      ECategory = eSetCategory.NORTEL_VIRTUAL;
      this.sName1 = sName1;
      this.sName2 = sName2;

      sDCFWFlag = "n";
      sDCFWExtension = "";
      sInternalFDNExtension = "";
      sExternalFDNExtension = "";
      hotlineTo = "";
      SOrigDN = "";

      SHUNT = "";
      SInFDN = "";
      SExFDN = "";
      SCovNum1 = "";

      BDPUA = false;
      SKEM = "";
      SMsgLampExt = "";
      SMLNG = "";
      SCFW = "";

      keys = new List<NortelKey>();
      // NortelKey stores the DN as Data1 of this SCR key.
      NortelKey keyDef = new NortelKey("00", "SCR " + sDN, "", false, "");
      keys.Add(keyDef);
    }

    /// <summary>
    /// The checks run in order and the first match wins, so a 2008 set with VCE and WTA is a
    /// CallPilot even if its key ends in " AGN". The agent case depends on the SPID that was read
    /// from ACDI just before this call.
    /// </summary>
    private void GetAgentType(string sCLS, string skeyInfo, ref NortelACD set)
    {
      //-- Note: The VCE CLS is not supported in 2008 ICH/MCH endpoints on CS1000Et TAPS.
      if (sCLS.Contains("VCE") && sCLS.Contains("WTA") && SType.Equals("2008"))
      {
        set.eType = eAgentType.NORTEL_CALL_PILOT;
      }
      else if (sCLS.Contains("VCE") && sCLS.Contains("WTA") && sCLS.Contains("FLXA") && SType.Equals("2616"))
      {
        set.eType = eAgentType.NORTEL_INT_CONF_BRIDGE;
      }
      else if (skeyInfo.EndsWith(" AGN") && set.sSPID.Length!=0)
      {
        set.eType = eAgentType.NORTEL_AGENT;
      }
      else if (sCLS.Contains("OUSA") || sCLS.Contains("OUSD") || sCLS.Contains("SPV") || skeyInfo.EndsWith(" SPV"))
      {
        set.eType = eAgentType.NORTEL_SUPERVISOR;
      }
      else
        set.eType = eAgentType.NORTEL_UNKNOWN;

      // AGENT_TYPE is indexed by the numeric value of the agent enum.
      set.sType = AGENT_TYPE[(int)set.eType];
    }

    /// <summary>
    /// For example, NCOS "3" and FRL "5" become "3 / 5".
    /// </summary>
    public void AddFrlToNCOS(string sFRL)
    {
      this.SNCOS = this.SNCOS + " / " + sFRL;
    }

    /// <summary>
    /// Splits a key field into the text before '(' and an optional name taken from a FIRST-marked
    /// field list.
    /// </summary>
    private void ParseKey(string sKey, ref string sInfo, ref string sName)
    {
      if (sKey.Contains("("))
      {
        int iBraxIndex = sKey.IndexOf('(');
        sInfo = sKey.Remove(iBraxIndex).TrimEnd();

        // Scanning back from the last field down to index 2, the first field containing "FIRST"
        // selects the field two places before it as the name. For example, "MCR 4000 (A|B|FIRST)"
        // gives info "MCR 4000" and name "A".
        string[] sFieldArr = sKey.Remove(0, iBraxIndex).Split('|');

        if (sFieldArr.Length > 2)
        {
          for (int i = sFieldArr.Length ; i > 2 ; i--)
          {
            if (sFieldArr[i - 1].Contains("FIRST"))
            {
              sName = sFieldArr[i - 3].Trim();
              sName = sName.TrimStart('(');
              break;
            }
          }
        }
      }
      else
      {
        // With no '(' the whole field is the key info and the name is empty.
        sInfo = sKey;
        sName = "";
      }
    }
  }
}
