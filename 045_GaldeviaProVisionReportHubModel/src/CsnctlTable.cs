using Galdevia.ProVision.ReportHub.Data;

namespace Galdevia.ProVision.ReportHub.Model
{
    /// <summary>
    /// Lookups against the "cs nctl" class-of-service table.
    /// </summary>
    public class CsnctlTable : PvnTable
    {
        private const int NCOS_FID = 0x0011FF00;
        private const int FRL_FID = 0x0013FF00;

        public CsnctlTable(string sCofig)
            : base("cs nctl", sCofig)
        {
        }

        ~CsnctlTable() { }

        /// <summary>
        /// The FRL of the first record with this NCOS; when no record has it, or the table is
        /// empty, an empty string.
        /// </summary>
        public string GetFRL(string pNCOS)
        {
            string strRet = string.Empty;
            foreach (PVNRecord record in m_records)
            {
                string sError = null;
                string strNCOSVal = record.GetUnicode(NCOS_FID, out sError);
                if (pNCOS == strNCOSVal)
                {
                    strRet = record.GetUnicode(FRL_FID, out sError);
                    break;
                }
            }
            return strRet;
        }
    }
}
