using System;

namespace Galdevia.ProVision.NMT.Data
{
	/// <summary>
	/// One programmable key parsed from a space-separated key string whose first token is the key
	/// type; which later tokens land in Data1 to Data3 depends on that type.
	/// </summary>
	public class NortelKey
	{
    private string keyNum;
    private string type;
    private string data1;
    private string data2;
    private string data3;
    private string label;
    private bool prime;
    private int shposition;
    private NortelKey contactDnKey;
    private int shSize;

    public string KeyNum { get => keyNum; set => keyNum = value; }
    public string Type { get => type; set => type = value; }
    public string Data1 { get => data1; set => data1 = value; }
    public string Data2 { get => data2; set => data2 = value; }
    public string Data3 { get => data3; set => data3 = value; }
    public string Label { get => label; set => label = value; }
    public bool Prime { get => prime; set => prime = value; }
    public int SHposition { get => shposition; set => shposition = value; }

    /// <summary>
    /// back reference to button containing DnbDef of virtual set appearances
    /// </summary>
    public NortelKey ContactDnKey { get => contactDnKey; set => contactDnKey = value; }
    public int SHsize { get => shSize; set => shSize = value; }

    public NortelKey(string keyNum, string keyString, string name, bool bKeyGroup, string sLabel)
    {
      shposition = 0;

      // Any failure while parsing, including a missing token, is rethrown as "Invalid Key" with
      // the raw string, and the original message is lost.
      try
      {
        int iLength = 0;

        this.keyNum = keyNum;
        label = sLabel;

        string[] sInfo = keyString.Split(' ');

        // An empty first token, such as from a leading space, leaves the key with an empty type,
        // which callers treat as a key to drop.
        if (!string.IsNullOrEmpty(sInfo[0]))
        {
          type = sInfo[0];

          switch (type)
          {
            /*Type TN Data1 Data2 (opt) Data3(opt)
             *ACD DN DN DN
             *CFW {SIZE} {TERM}*/
            case "ACD":
              data1 = sInfo[1];
              // With three tokens Data2 is the third, but with four or more it is the fourth, so
              // the third token is skipped.
              if (sInfo.Length == 3)
              {
                data2 = sInfo[2];
              }
              if (sInfo.Length >= 4)
              {
                data2 = sInfo[3];
              }
              if (sInfo.Length == 5)
              {
                data3 = sInfo[4];
              }
              break;

            ///Type TN Data1
            case "SCN":
            case "SCR":
            case "PVN":
            case "PVR":
            case "SSU":
            case "SSC":
            case "SCC":
            case "SCU":
            case "MWK":
            case "FDN":
              data1 = sInfo[1];
              break;

            ///Type TN Data1 Data2 (opt) Data3(opt)
            case "MCN":
            case "MCR":
              data1 = sInfo[1];
              // For multiple-call keys Data2 holds the name parsed from the key's bracketed
              // suffix, not a token.
              data2 = name;
              break;

            ///Type Size DN
            case "DCFW":
              // A non-numeric size makes Parse throw, which ends up as "Invalid Key"; only sizes 4
              // to 31 are accepted.
              iLength = Int32.Parse(sInfo[1]);
              if (iLength < 4 || iLength>31 )
                {throw new Exception("Invalid length " + iLength + " for " + type);}
              // The DN is always the last token, whatever the number of tokens between.
              if (sInfo.Length > 2)
                {data1 = sInfo[sInfo.Length - 1];}
              if (string.IsNullOrEmpty(data1))
                { throw new Exception("DCFW has no DN");}
              break;

            ///Type None
            case "DWC":
              if (sInfo.Length > 1)
                data1 = sInfo[1];
              break;

            ///Type TN Ch Data1 (opt) Data2 (opt) Data3(opt)
            ///Data may be ACD
            case "CH":
              // Needs at least four tokens; the third token is skipped and the fourth becomes
              // Data2.
              if (sInfo.Length > 3) {
                data1 = sInfo[1];
                data2 = sInfo[3];
              }
              else { throw new Exception("CH key not properly configured"); }
              break;

            ///Type TN ExtStatus (DN)(opt)
            ///Data may be ACD
            case "CFW":
              // With no third token Data1 is set to an empty string, not null, so callers can
              // still copy it.
              if (sInfo.Length > 2)
                data1 = sInfo[2];
              else
                data1 = ""; // empty field, implicit DN
              break;

            ///name
            case "DIG":
              data1 = sInfo[1];
              data2 = sInfo[2];
              data3 = sInfo[3];
              break;

            ///name
            ///Data may be ACD
            case "ADL":
              if (sInfo.Length > 2)
                data1 = sInfo[2];
              break;

            ///Data may be ACD
            case "RNP":
              if (sInfo.Length > 1)
                data1 = sInfo[1];
              break;

            case "BFS":
              if (sInfo.Length == 5)
              {
                // The four tokens after the type are joined again into one space-separated Data1.
                this.Data1 = string.Format("{0} {1} {2} {3}", sInfo[1], sInfo[2], sInfo[3], sInfo[4]);
              }
              else
              {
                throw new Exception("Invalid TN size for " + type);
              }
              break;

            /*Data1 of type HOT Is a specific DN
            * However if the HOT key contains options where the keyword becomes the Data1, Data3 will contain the DN
            case sInfo == none (dialable)
            case sInfo is empty; ignore it as it is administrative
            case sInfo is valid dialable string of act or dis
            case sInfo is not valid for DNs Options
            case sInfo is ANIE(ANI Enabled) ignore it as it is administrative
            case sInfo is VMB (VMBlock) ignore it as it is administrative
            case sInfo is DNRO (DN Restricted suppress for Outgoing calls) ignore it as it is administrative
            case sInfo is DNRI (DN Restricted suppress for Incoming calls) ignore it as it is administrative
            */
            case "HOT":
              // The HOT mode letter goes in Data3, and the target DN goes in Data1.
              this.Data3 = sInfo[1];

              bool noDefault = false;
              // Once one of ANIE, VMB, DNRO or DNRI is seen, it and every token after it are
              // blanked so they cannot be read as a DN.
              for (int i = 2; i < sInfo.Length; i++)
              {
                if (sInfo[i] == "ANIE" || sInfo[i] == "VMB" || sInfo[i] == "DNRO" || sInfo[i] == "DNRI")
                  noDefault = true;

                if (noDefault)
                  sInfo[i] = "";
              }

              switch (this.Data3)
              {
                case "D":
                  if (bKeyGroup)
                  {
                    // sInfo[3] is read before any length check, so a HOT D key with fewer than
                    // four tokens throws.
                    if (sInfo[3].Length > 0)
                    {
                      this.Data1 = sInfo[3];
                      if (sInfo.Length > 4 && !string.IsNullOrEmpty(sInfo[4]))
                      {
                        this.Data2 = sInfo[4];
                      }
                    }
                    else
                    {
                      // In a key group a HOT D with a blank DN is dropped quietly, while on a set
                      // without key groups it is an error.
                      this.type = "";
                    }
                  }
                  else
                  {
                    if (sInfo[3].Length > 0)
                    {
                      this.Data1 = sInfo[3];
                    }
                    else
                    {
                      throw new Exception("HOT D key missing a terminating DN");
                    }
                  }
                  break;

                case "I":
                  if (bKeyGroup)
                  {
                    // Both the DN at index 3 and the value at index 4 must be present, or the key
                    // is dropped.
                    if (sInfo[3].Length > 0 && sInfo[4].Length > 0)
                    {
                      this.Data1 = sInfo[3];
                      this.Data2 = sInfo[4];
                    }
                    else
                    {
                      this.type = "";
                    }
                  }
                  else
                  {
                    // The I, U and L modes are kept only on sets that use key groups.
                    this.type = "";
                  }
                  break;

                case "U":
                case "L":
                  if (bKeyGroup)
                  {
                    if (sInfo[2].Length > 0)
                    {
                      this.Data1 = sInfo[2];
                      if (sInfo.Length > 3 && !string.IsNullOrEmpty(sInfo[3]))
                      {
                        this.Data2 = sInfo[3];
                      }
                    }
                    else
                    {
                      this.type = "";
                    }
                  }
                  else
                  {
                    this.type = "";
                  }
                  break;
                default:
                  // Any unrecognised HOT mode empties the type so the key is discarded.
                  type = "";
                  break;
              }
              break;

            default:
              break;
          }
        }
        else
        {
          type = "";
        }

      }
      catch (Exception)
      {
        throw new Exception("Invalid Key " + keyString);
      }
    }
  }
}
