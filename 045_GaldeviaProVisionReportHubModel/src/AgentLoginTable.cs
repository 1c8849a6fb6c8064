/*
 * Reads agent login records and turns each agent's filled skill slots into rows of a string grid,
 * one row per skill. SetAgentSkillData sizes the grid, walks the records and reports how many rows
 * it filled.
 */
using System;
using System.Collections.Generic;

namespace Galdevia.ProVision.ReportHub.Model
{
    public class AgentLoginTable: PvnTable
    {
        private const int ID_FID = 262274816;
        private const int NAME_FID = 262405888;
        private const int SKILL_FID = -1881211135;
        private const int LEVEL_FID = -835846399;
        private const int MAX_SKILLS = 120;

        public AgentLoginTable(string sCofig)
            : base("agent-loginID", sCofig)
        {
            
        }
        ~AgentLoginTable()
        {
            
        }
        #region --- Public methods ---
        /// <summary>
        /// To Get Agent Skills and Levels from PVN Records
        /// </summary>
        public void SetAgentSkillData(List<int> FIDs, ref string[,] saRet, ref int iRowCnt)
        {
            // With no FIDs the method returns early, leaving saRet and iRowCnt as the caller
            // passed them.
            int iFIDCnt = FIDs.Count;
            if (iFIDCnt == 0) return;
            if (iFIDCnt > MAX_EXCEL_COLUMN)
                throw new Exception("Table has too many columns.\nExcel limits number of columns to 256.");
            // Rows are sized for every slot being filled; e.g. 3 records give 360 rows, and unused
            // trailing rows stay null.
            saRet = new string[m_records.Count * MAX_SKILLS, iFIDCnt];
            int iCntr = 0;
            foreach (PVNRecord r in m_records)
            {
                string sError = null;
                string sRecID = r.GetUnicode(ID_FID, out sError);
                string sName = r.GetUnicode(NAME_FID, out sError);
                // Skill Number1...Skill Number120
                for (int i = 0; i < MAX_SKILLS; i++)
                {
                    // Slot i's skill number and level are read from field ids offset by i from the
                    // two base ids.
                    string sSkillNbr = r.GetUnicode(SKILL_FID + i, out sError);
                    if (string.IsNullOrEmpty(sSkillNbr)==false)
                    {
                        string sSkillLevel = r.GetUnicode(LEVEL_FID + i, out sError);
                        saRet[iCntr, 0] = sSkillNbr;
                        saRet[iCntr, 1] = "";
                        saRet[iCntr, 2] = sSkillLevel;
                        saRet[iCntr, 3] = sRecID;
                        saRet[iCntr, 4] = sName;
                        iCntr++;
                    }
                }
            }
            // Callers should read only the first iRowCnt rows.
            iRowCnt = iCntr;
        }
        #endregion
    }
}
