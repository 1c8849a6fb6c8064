/*
 * Reads calling-line id entries from the "cs clid" table. GetCustomCallID finds one entry by
 * value, while GetValuesPublicUnNum dumps every record into a three-column grid; both join HNTN
 * and HLCL into the line id and use DIDN and DIDN_LEN for a digit count.
 */
using System;
using System.Linq;
using Galdevia.ProVision.ReportHub.Data;

namespace Galdevia.ProVision.ReportHub.Model
{
    public class CsclidTable : PvnTable
    {
        private const int ENTRY_FID = 0x0080FF11;
        private const int HNTN_FID = 0x0080FF12;
        private const int HLOC_FID = 0x0080FF19;
        private const int HLCL_FID = 0x0080FF16;
        private const int DIDN_FID = 0x0080FF17;
        private const int DIDN_LEN_FID = 0x0080FF18;

        public CsclidTable(string sCofig)
            : base("cs clid", sCofig)
        {
        }

        ~CsclidTable() { }

        /// <summary>
        /// Stops at the first record whose entry equals pCLID and sets pOutCLineID to HNTN plus
        /// HLCL whatever DIDN holds, yet returns true only when DIDN is exactly YES; with no match
        /// pOutCLineID is untouched and the result is false.
        /// </summary>
        public bool GetCustomCallID(string pCLID, ref string pOutCLineID, ref int ndidnlen)
        {
            bool bRet = false;
            foreach (PVNRecord record in m_records)
            {
                string sError = null;
                // Reset per record, so a match leaves the parsed length or 0; with no records the
                // caller's value is kept.
                ndidnlen = 0;
                string strEntryVal = record.GetUnicode(ENTRY_FID, out sError);
                string strHNTNVal = record.GetUnicode(HNTN_FID, out sError);
                string strHLCLVal = record.GetUnicode(HLCL_FID, out sError);
                string strDIDNVal = record.GetUnicode(DIDN_FID, out sError);
                string strDidnLen = record.GetUnicode(DIDN_LEN_FID, out sError);
                if (strEntryVal == pCLID)
                {
                    if (strDIDNVal == "YES")
                    {
                        bRet = true;
                        // A failed parse leaves 0 and a negative length is clamped to 0.
                        if (int.TryParse(strDidnLen, out ndidnlen) && ndidnlen < 0)
                        {
                            ndidnlen = 0;
                        }
                    }
                    pOutCLineID = strHNTNVal + strHLCLVal;
                    break;
                }
            }
            return bRet;
        }

        /// <summary>
        /// Rebuilds saRet with one row per record: entry, joined id, and a length; returns the row
        /// count. For DIDN NO the length is the joined id's, e.g. 613 plus 967 gives 6; otherwise
        /// DIDN_LEN is added, giving 10 for 4, and an unparsable DIDN_LEN leaves the cell null.
        /// </summary>
        public int GetValuesPublicUnNum(ref string[,] saRet)
        {
            int iRet = 0;
            saRet = new string[m_records.Count, 3];
            foreach (PVNRecord record in m_records)
            {
                string sError = null;
                string strEntryVal = record.GetUnicode(ENTRY_FID, out sError);
                string strHNTNVal = record.GetUnicode(HNTN_FID, out sError);
                string strHLCLVal = record.GetUnicode(HLCL_FID, out sError);
                string strDIDNVal = record.GetUnicode(DIDN_FID, out sError);
                string strDidnLen = record.GetUnicode(DIDN_LEN_FID, out sError);
                saRet[iRet, 0] = strEntryVal;
                saRet[iRet, 1] = strHNTNVal + strHLCLVal;
                if (strDIDNVal == "NO")
                {
                    saRet[iRet, 2] = (saRet[iRet, 1]).Length.ToString();
                }
                else
                {
                    int ndidnlen = 0;
                    if (int.TryParse(strDidnLen, out ndidnlen))
                    {
                        saRet[iRet, 2] = (saRet[iRet, 1].Length + ndidnlen).ToString();
                    }
                }
                iRet += 1;
            }
            return iRet;
        }
    }
}
