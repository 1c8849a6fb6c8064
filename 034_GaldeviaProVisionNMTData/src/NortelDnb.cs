/*
 * Holds one directory-number appearance: a DN, an optional TN and key number, a MARP flag, two
 * name lines, a type and a bridging value. Each of the three constructors fills it for a different
 * kind of set. The seven-argument one takes every value from the caller and fixes bridging to
 * "brdg-appr". The other two force MARP on, leave bridging empty and build Name1 from the DN.
 */
using System;

namespace Galdevia.ProVision.NMT.Data
{
  public class NortelDnb
  {
    private string dn;
    private string tn;
    private string keyNum;
    private bool isMARP;
    private string name1;
    private string name2;
    private string type;
    private string bridging;

    public string DN { get => dn; set => dn = value; }
    public string TN { get => tn; set => tn = value; }
    public string KeyNum { get => keyNum; set => keyNum = value; }
    public bool IsMARP { get => isMARP; set => isMARP = value; }
    public string Name1 { get => name1; set => name1 = value; }
    public string Name2 { get => name2; set => name2 = value; }
    public string Type { get => type; set => type = value; }
    public string Bridging { get => bridging; set => bridging = value; }

    /// <summary>
    /// DnbDef for system sets
    /// </summary>
    public NortelDnb(string DN, string TN, string KeyNum, bool IsMARP, string sName1, string sName2, string sType)
    {
      this.DN = DN;
      this.TN = TN;
      this.KeyNum = KeyNum;
      this.type = sType;
      this.IsMARP = IsMARP;
      this.bridging = "brdg-appr";
      this.name1 = sName1;
      this.name2 = sName2;
    }

    /// <summary>
    /// DnbDef for key based virtual sets without a name or type (DNB)
    /// </summary>
    public NortelDnb(string DN, string TN)
    {
      // KeyNum is not assigned here, so it stays null.
      this.DN = DN;
      this.TN = TN;

      this.IsMARP = true;
      this.Type = "";
      this.bridging = "";
      // For example, DN "2100" gives Name1 "Station 2100".
      this.name1 = "Station " + DN;
      this.name2 = "";
    }

    /// <summary>
    /// DnbDef for key based virtual sets without a TN (DnbSwitchApp)
    /// </summary>
    public NortelDnb(string DN, string TN, string sType, string sKeyNum)
    {
      this.DN = DN;
      this.TN = TN;
      this.IsMARP = true;
      this.Type = sType;
      this.bridging = "";
      // For example, type "ACD" and DN "4000" give Name1 "ACD 4000".
      this.name1 = string.Format("{0} {1}", sType, DN);
      this.name2 = "";
      this.KeyNum = sKeyNum;
    }
  }
}
