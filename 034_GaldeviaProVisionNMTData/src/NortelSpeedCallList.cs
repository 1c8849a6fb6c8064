/*
 * Holds one speed call list: a list number fixed at construction, an NCOS, a controller extension,
 * a system-list flag, a size and a dictionary of dial strings keyed by string. The constructor
 * starts with an empty dictionary and an empty controller extension. NCOS and Size stay null until
 * they are set.
 */
using System.Collections.Generic;

namespace Galdevia.ProVision.NMT.Data
{
  public class NortelSpeedCallList
  {
    private string sCallListNum;
    private string sNCOS;
    private string sControllerExt;
    private bool bSystemList;
    private Dictionary<string, string> dialStrings;
    private string size;

    public string CallListNum { get => sCallListNum; }
    public string NCOS { get => sNCOS; set => sNCOS = value; }
    public string ControllerExt { get => sControllerExt; set => sControllerExt = value; }
    public Dictionary<string, string> DialStrings
    {
      get { return dialStrings; }
      set { dialStrings = value; }
    }
    public bool SystemList
    {
      get { return bSystemList; }
      set { bSystemList = value; }
    }
    public string Size { get => size; set => size = value; }

    public NortelSpeedCallList(string sNum)
    {
      sCallListNum = sNum;
      DialStrings = new Dictionary<string, string>();
      sControllerExt = "";
    }
  }
}
