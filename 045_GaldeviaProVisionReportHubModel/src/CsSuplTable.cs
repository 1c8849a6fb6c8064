/*
 * Decides whether a terminal loop is marked phantom in the "cs supl" table by comparing its
 * leading part with each record's supl field.
 */
using System;
using Galdevia.ProVision.ReportHub.Data;

namespace Galdevia.ProVision.ReportHub.Model
{
    public class CssuplTable : PvnTable
    {
        private const int SUPL_FID = 0x0020FF00;
        private const int PHANTOM_FID = 0x0020FF09;
        private string m_strPhantom = "PHANTOM";
        public CssuplTable(string sCofig)
            : base("cs supl", sCofig)
        {
        }

        ~CssuplTable() { }
        public bool IsPhantom(string pstrTNLoop)
        {
            bool bRet = false;
            // The key is the text before the first space, so 4 12 gives 4, and the input must
            // contain a space. Only a record whose phantom field is exactly PHANTOM counts; no
            // match, or no records, gives false.
            int iFind = pstrTNLoop.IndexOf (" ", 0);
            string strSupl = pstrTNLoop.Substring(0, iFind);
            foreach (PVNRecord record in m_records)
            {
                string sError = null;
                string strHuntSupl = record.GetUnicode(SUPL_FID, out sError);
                string strPhantom = record.GetUnicode(PHANTOM_FID, out sError);
                if (strSupl == strHuntSupl && m_strPhantom == strPhantom)
                {
                    bRet = true;
                    break;
                }
            }
            return bRet;
        }
    }
}
