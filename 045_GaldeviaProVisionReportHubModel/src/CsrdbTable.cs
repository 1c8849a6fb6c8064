/*
 * Lists the routes of the "cs rdb" table that are tied to a given number.
 */
using Galdevia.ProVision.ReportHub.Data;

namespace Galdevia.ProVision.ReportHub.Model
{
    public class CsrdbTable : PvnTable
    {
        private const int ROUT_FID = 0x0011FF00;
        private const int DCNO_FID = 0x00BCFF00;
        private const int NDNO_FID = 0x00BDFF00;

        public CsrdbTable(string sCofig)
            : base("cs rdb", sCofig)
        {
        }

        ~CsrdbTable() { }

        /// <summary>
        /// A record matches when either its DCNO or its NDNO field equals strDCNOVal; each match's
        /// ROUT is appended in record order with a comma and space between, so routes 5 and 12 give
        /// 5, 12, and no match gives an empty string.
        /// </summary>
        public string SetRoutValues(string strDCNOVal)
        {
            string strRet = string.Empty;
            foreach (PVNRecord record in m_records)
            {
                string sError = null;
                string strrOUTVal1 = record.GetUnicode(ROUT_FID, out sError);
                string strDCNOVal1 = record.GetUnicode(DCNO_FID, out sError);
                string strNDNOVal = record.GetUnicode(NDNO_FID, out sError);
                if (strDCNOVal == strDCNOVal1 || strDCNOVal == strNDNOVal)
                {
                    if (strRet.Length > 0)
                    {
                        strRet += ", ";
                    }
                    strRet += strrOUTVal1;
                }
            }
            return strRet;
        }
    }
}
