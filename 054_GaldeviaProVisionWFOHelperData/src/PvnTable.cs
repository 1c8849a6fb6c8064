using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;

namespace Galdevia.ProVision.WFO_Helper.Data
{
  /// <summary>
  /// wrapper class clsPVNTable is a COM component into a .Net class.
  /// 
  /// After Table.Open() it's better to call Table.First() since when a table was empty, 
  /// calling Table.HasNext() would raise an exception while calling Table.First() 
  /// would resulted Table.Eof is true.
  /// </summary>
  public class PvnTable
  {
    private String m_sConfig = null;  //configPath
    /// <summary>
    /// Built with Path.Combine in the constructor, so the separator is the platform's own.
    /// </summary>
    private String m_sFile = null; //configPath + '/' + m_sTableName + .tbl
    private String m_sTableName = null;
    private List<PvnRecord> m_records = new List<PvnRecord>();
    /// <summary>
    /// This holds the subset of m_records that is still to be sent: not yet marked generated and
    /// not removed by RemoveRecord or RemoveRecordsForCm.
    /// </summary>
    private List<PvnRecord> m_activeRecords = new List<PvnRecord>();//This list is created with records which will be send

    private PVN.Table m_table = null;

    public int Count { get { return m_records.Count; } }
    public int ActiveCnt { get { return m_activeRecords.Count; } }
    public List<PvnRecord> ActiveRecords { get { return m_activeRecords; } }
    public String Config { get { return m_sConfig; } }
    public String Name { get { return m_sTableName; } }


    /// <summary>
    /// Opens the table file and reads all the data using PvnRecord's.
    /// 
    /// Nothing is read for a DELETE operation or when the table file does not exist.
    /// </summary>
    /// <param name="sTableName">Name of the table</param>
    /// <param name="sCofig">Path to current config directory</param>
    public PvnTable(String sTableName, String sCofig)
    {
      m_sConfig = sCofig;
      m_sFile = System.IO.Path.Combine(sCofig, sTableName + ".tbl");
      m_sTableName = sTableName;

      // A DELETE works only from the keys, so the table file is never read.
      if (WfoData.Instance.Operation == ConfigReader.OPERATION.DELETE)
        return;

      if (!OpenTable(false))
        return;

      ReadData();

      CloseTable();
    }

    /// <summary>
    /// The finalizer runs on the finalizer thread and releases any COM table that is still open.
    /// </summary>
    ~PvnTable()
    {
      Close();
      m_records.Clear();
    }

    public void RemoveRecordsForCm(string sCm)
    {
      Converter con = new Converter();
      bool bFoundOne = false;
      // The scan restarts after every removal, because removing from a list during foreach throws.
      // Each pass removes one match, so the cost grows with the square of the matches.
      do
      {
        bFoundOne = false;
        foreach (PvnRecord rec in m_activeRecords)
        {
          if (con.GetSwitchName(rec) == sCm)
          {
            m_activeRecords.Remove(rec);
            Logger.Instance.Log(Logger.Severity.WARNING, "Address " + rec.GetKey() + " will not be sent as Data Source does not exist");
            bFoundOne = true;
            break;
          }
        }
      }
      while (bFoundOne);
    }

    public void RemoveRecord(string sCm, string sPort, string sWhy)
    {
      Converter con = new Converter();
      foreach (PvnRecord rec in m_activeRecords)
      {
        // User do not has CM and it's always " "
        if (m_sTableName == "wfo user" || (con.GetSwitchName(rec) == sCm))
        {
          if (con.GetPortName(rec) == sPort)
          {
            m_activeRecords.Remove(rec);
            Logger.Instance.Log(Logger.Severity.WARNING, WfoData.Instance.GetTableObjectType(true, false) + " " + rec.GetKey() + " will not be sent: "+ sWhy);
            return;
          }
        }
      }
    }

    public void Close()
    {
      CloseTable();
    }

    public static PvnRecord NewRecord(string sConfig, string sTable)
    {
      PvnRecord record = new PvnRecord();
      record.ForceUnicode(true);
      record.SetType(sTable);
      record.SetTildeCharSet(sConfig);

      return record;
    }

    public void Save()
    {
      OpenTable(true);

      // The file is rewritten from m_records in full. Any record not in the list is lost.
      m_table.RemoveAll();

      foreach (PvnRecord rec in m_records)
      {
        rec.Begin();  // Needed otherwise it merge first record twice 
        // Records with no fields are skipped, so empty entries are not written.
        if (!rec.End)
          rec.AddToTable(m_table);
      }

      CloseTable();
    }

    public bool MergeRecord(PvnRecord newRec)
    {
      // Records match on the key computed by the COM record, and the first match wins.
      PvnRecord oldRec = RecordExists(newRec);
      if (oldRec != null)
        oldRec.Replace(newRec);
      else
        m_records.Add(newRec);

      return (oldRec == null);
    }

    // Marks every record that is still active as "generated",
    // so it is not sent again next time.
    public void MarkSent()
    {
      // Both lists are compared by key, so the cost is the product of their sizes.
      foreach (PvnRecord orig in m_records)
      {
         foreach (PvnRecord conf in m_activeRecords)
        {
          // mark generated records we write to to DB
          if (conf.GetKey() == orig.GetKey())
          {
            orig.Set(1, "y");
            break;
          }
        }
      }
    }

    private void CloseTable()
    {
      if (m_table != null)
        m_table.Close();

      m_table = null;
    }

    private bool OpenTable(bool bCreate)
    {
      DirectoryInfo ConfigDir = new DirectoryInfo(m_sConfig);

      // A missing file counts as an empty table for reading. With bCreate set, the COM Open is
      // left to create the file.
      if (ConfigDir.GetFiles(Path.GetFileName(m_sFile)).Length == 0)
      {
        if (!bCreate)
          return false;
      }

      m_table = new PVN.TableClass();

      if (!m_table.Open(m_sTableName, m_sFile))
        throw new Exception("Cannot open \"" + m_sFile + "\" table.");

      return true;
    }

    private void ReadData()
    {
      // First is called before Eof because HasNext throws on an empty table.
      m_table.First();
      while (!m_table.Eof)
      {
        PvnRecord rec = NewRecord();

        rec.Read(m_table);
        rec.ApplyFidConversions(m_sFile);
        m_records.Add(rec);

        // The generated flag is compared ignoring case, so "Y" also counts. A GET sends every
        // record regardless.
        if (WfoData.Instance.Operation != ConfigReader.OPERATION.GET &&
            string.Compare(rec.Get(1), "y", true) == 0 )
        {
          // "generated" field was set by us, so we should not send it again.
          Logger.Instance.Log(Logger.Severity.WARNING, WfoData.Instance.GetTableObjectType(true, false) + " " + rec.GetKey() + " is marked as 'Generated' and will not be sent");
        }
        else
          m_activeRecords.Add(rec);
      }
    }

    private PvnRecord NewRecord()
    {
      return NewRecord(m_sConfig, m_sTableName);
    }

    private PvnRecord RecordExists(PvnRecord newRec)
    {
      foreach (PvnRecord rec in m_records)
      {
        if (rec.GetKey() == newRec.GetKey())
          return rec;
      }
      return null;
    }
  }
}
