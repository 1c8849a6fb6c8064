using System.Collections.Generic;
using Galdevia.ProVision.ReportHub.Model;

namespace Galdevia.ProVision.ReportHub.Model
{
    /// <summary>
    /// Reads hunt-group records from the switch and maps each skill number to its skill name.
    /// </summary>
    public class AgentGroupTable:PvnTable
    {
        private const int SKILL_VALUE_FID = 1179392;
        private const int SKILL_NAME_FID = 327424;
      
        public AgentGroupTable(string sCofig)
            : base("hunt-group", sCofig)
        {
        }
        ~AgentGroupTable()
        {
           
        }
        /// <summary>
        /// To get SkillNames from the Record. 
        /// </summary>
        /// <param name="skillnames">dictionary object which holds skillname and skillnumber</param>
        public void GetSkillNames(Dictionary<string,string> skillnames)
        {
            foreach (PVNRecord r in m_records)
            {
                string sError = null;
                string skill = r.GetUnicode(SKILL_VALUE_FID, out sError);
                string skillName = r.GetUnicode(SKILL_NAME_FID, out sError);
                // Records with no skill number are skipped; a missing name is stored as a single
                // space so every skill still gets an entry. Add throws on a skill number already
                // in the dictionary, including one added by an earlier call.
                if (!string.IsNullOrEmpty(skill))
                {
                    if (string.IsNullOrEmpty(skillName))
                        skillName = " ";
                    //There can be duplicate keys . It might happen theoretically
                    //Add method throws exception if an attempt is made to add duplicate key.
                    
                    skillnames.Add(skill, skillName);
                    
                }
            }
        }
    }
}
