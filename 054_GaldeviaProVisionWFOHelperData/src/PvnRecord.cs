using System;
using System.Runtime.InteropServices;

namespace Galdevia.ProVision.WFO_Helper.Data
{
  /// <summary>
  /// wrapper class clsPVNTableRecord which is a COM component into a .Net class.
  /// </summary>
  public class PvnRecord
  {
    private PVN.TableRecord m_record;

    public bool End { get { return m_record.End; } }
    public int fid { get { return m_record.fid; } }
    public string value { get { return m_record.value; } }

    public PvnRecord()
    {
      m_record = new PVN.TableRecordClass();
    }

    public void Read(PVN.Table table)
    {
      table.Read(m_record);
    }

    public string GetUnicode(int iFid, out string sError)
    {
      return m_record.GetUnicode(iFid, out sError);
    }

    public int FieldCount()
    {
      return m_record.FieldCount();
    }

    public void ApplyFidConversions(string sPath)
    {
      m_record.ApplyFidConversions(sPath);
    }

    public void ForceUnicode(bool bForceUnicode)
    {
      m_record.ForceUnicode(bForceUnicode);
    }

    public void SetType(string sType)
    {
      m_record.SetType(sType);
    }

    public void SetTildeCharSet(string sPath)
    {
      m_record.SetTildeCharSet(sPath);
    }

    // moves to the first field of first record of the current table, 
    // if no records, n_fid = 0 and end =1
    public void Begin()
    {
      m_record.Begin();
    }

    public void Next()
    {
      m_record.Next();
    }

    public string GetKey()
    {
      return m_record.GetKey();
    }

    //append a fid to the existing record, in char set of current record
    public void Append(int iFid, string sValue)
    {
      m_record.Append(iFid, sValue);
    }

    public void Set(int iFid, string sValue)
    {
      m_record.Set(iFid, sValue);
    }

    public string Get(int iFid)
    {
      return m_record.Get(iFid);
    }

    /// <summary>
    /// Copies every field of rec into this record with Set. Fields present only in this record are
    /// kept, and rec's cursor ends at End.
    /// </summary>
    public void Replace(PvnRecord rec)
    {
      rec.Begin();
      Begin();
      while (!rec.End)
      {
        int fid = rec.fid;
        string sValue = rec.value;
        Set(fid, sValue);
        rec.Next();
      }
    }

    /// <summary>
    /// Appends the fields from the record's current cursor position. Save rewinds with Begin first
    /// for this reason.
    /// </summary>
    public void AddToTable(PVN.Table table)
    {
      table.Append(m_record);
    }
  }
}
