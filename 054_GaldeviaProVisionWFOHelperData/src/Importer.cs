/*
 * Keeps one PvnTable behind a process-wide singleton: Run loads the named table from the config
 * directory, and the other members read or prune that table.
 */
namespace Galdevia.ProVision.WFO_Helper.Data
{
  public class Importer
  {
    private PvnTable mTable;
    private static readonly Importer mInstance = new Importer();

    public static Importer Instance { get { return mInstance; } }
    public int Count { get { return mTable.Count; } }
    public int ActiveCount { get { return mTable.ActiveCnt; } }

    protected Importer()
    {
    }

    /// <summary>
    /// Call Run first; before it, mTable is null and the other members throw
    /// NullReferenceException.
    /// </summary>
    public void Run(string sConfig, string sTable)
    {
      mTable = new PvnTable(sTable, sConfig);
    }

    public PvnTable GetTable()
    {
      return mTable;
    }

    public void RemoveRecordsForCm(string sCm)
    {
      mTable.RemoveRecordsForCm(sCm);
    }

    public void RemoveRecord(string sCm, string sPort, string sWhy)
    {
      mTable.RemoveRecord(sCm, sPort, sWhy);
    }

  }
}
