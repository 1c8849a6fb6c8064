/*
 * Maps a DMI value to its delete and insert values from the "cs dgt" table.
 */
using Galdevia.ProVision.ReportHub.Data;

namespace Galdevia.ProVision.ReportHub.Model
{
    public class CsdgtTable : PvnTable
    {
        private const int DMI_FID = 0x0011FF00;
        private const int DEL_FID = 0x0012FF00;
        private const int INS_FID = 0x0014FF00;

        public CsdgtTable(string sCofig)
            : base("cs dgt", sCofig)
        {
        }

        ~CsdgtTable() { }

        public void SetDMIValues(string strDMIVal, ref string[,] saRet)
        {
            // saRet is replaced by a fresh one-row, two-column array of empty strings, so a miss
            // or an empty table still yields two empty cells; the first record whose DMI equals
            // strDMIVal fills column 0 with its delete field and column 1 with its insert field.
            saRet = new string[1, 2];
            saRet[0, 0] = "";
            saRet[0, 1] = "";
            foreach (PVNRecord record in m_records)
            {
                string sError = null;
                string strDMIVal1 = record.GetUnicode(DMI_FID, out sError);
                string strDelVal = record.GetUnicode(DEL_FID, out sError);
                string strInsertVal = record.GetUnicode(INS_FID, out sError);
                if (strDMIVal == strDMIVal1)
                {
                    saRet[0, 0] = strDelVal;
                    saRet[0, 1] = strInsertVal;
                    break;
                }
            }
            return;
        }
    }
}
