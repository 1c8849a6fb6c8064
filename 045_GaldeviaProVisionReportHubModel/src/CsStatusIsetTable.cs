/*
 * Looks up status fields of registered terminals in a "cs status iset" table whose records come
 * from the PvnTable base. Each getter walks m_records in order, turns dashes in the record's
 * terminal number into spaces, compares it exactly with the caller's value, and returns one field
 * of the first match.
 */
using System;
using Galdevia.ProVision.ReportHub.Data;

namespace Galdevia.ProVision.ReportHub.Model
{
    public class CsStatusIsetTable : PvnTable
    {
        /// <summary>
        /// Field ids read through PVNRecord.GetUnicode; REGD_TN_FID supplies the terminal number
        /// every getter matches on.
        /// </summary>
        private const int REGD_TN_FID = 0x0013FD00;
        private const int HWID_FID = 0x0014FD00;
        private const int STATE_FID = 0x0012FD00;
        private const int NODE_FID = 0x0018FD00;

        public CsStatusIsetTable(string sCofig)
            : base("cs status iset", sCofig)
        {
        }

        ~CsStatusIsetTable() { }

        /// <summary>
        /// An empty table returns string.Empty, but a non-empty table with no match returns null,
        /// since every non-matching record resets the result; the GetUnicode error text is not
        /// examined.
        /// </summary>
        public string GetHardwareId(string terminalNumber)
        {
            string strRet = string.Empty;
            foreach (PVNRecord record in m_records)
            {
                string sError = null;
                string terminalNumberVal = record.GetUnicode(REGD_TN_FID, out sError);
                // Dashes become spaces before comparing, so a stored 12-3 matches only a caller
                // passing 12 3; the comparison is otherwise exact and case-sensitive.
                terminalNumberVal = terminalNumberVal.Replace("-", " ");
                strRet = record.GetUnicode(HWID_FID, out sError);
                if (terminalNumber == terminalNumberVal)
                {
                    break;
                }
                else
                {
                    strRet = null;
                }
            }
            return strRet;
        }

        /// <summary>
        /// Same scan and empty-versus-null results as GetHardwareId, returning the state field.
        /// </summary>
        public string GetState(string terminalNumber)
        {
            string strRet = string.Empty;
            foreach (PVNRecord record in m_records)
            {
                string sError = null;
                string terminalNumberVal = record.GetUnicode(REGD_TN_FID, out sError);
                terminalNumberVal = terminalNumberVal.Replace("-", " ");
                strRet = record.GetUnicode(STATE_FID, out sError);
                if (terminalNumber == terminalNumberVal)
                {
                    break;
                }
                else
                {
                    strRet = null;
                }
            }
            return strRet;
        }

        /// <summary>
        /// Same scan as GetHardwareId, returning the node field.
        /// </summary>
        public string GetNode(string terminalNumber)
        {
            string strRet = string.Empty;
            foreach (PVNRecord record in m_records)
            {
                string sError = null;
                string terminalNumberVal = record.GetUnicode(REGD_TN_FID, out sError);
                terminalNumberVal = terminalNumberVal.Replace("-", " ");
                strRet = record.GetUnicode(NODE_FID, out sError);
                if (terminalNumber == terminalNumberVal)
                {
                    break;
                }
                else
                {
                    strRet = null;
                }
            }
            return strRet;
        }
    }
}
