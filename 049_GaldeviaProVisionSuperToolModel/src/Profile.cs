/*
 * Represents one communication profile block inside a set: its inclusive line range and its raw
 * profile type. Set creates it through Load. GetSelectedProfile lists it in DTProfile under its
 * display name. Both Save overloads look up that same display name in DTProfile to decide whether
 * the block is copied to the output.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;

namespace Galdevia.ProVision.SuperTool.Model
{
    class Profile
    {
        private int m_iStart = -1;
        private int m_iEnd = -1;

        private string m_sType;
        

        public int Start
        {
            get { return m_iStart; }
        }

        public int End
        {
            get { return m_iEnd; }
        }
        
        public string Type
        {
            get { return m_sType; }
        }


        /// <summary>
        /// Starts after the "&lt;commProfile " line and returns the index of the
        /// "&lt;/commProfile&gt;" line.
        /// </summary>
        public int Load(int iStart, string[] lines)
        {
            m_iStart = iStart;

            for (int i = iStart + 1; i < lines.GetLength(0); ++i)
            {
                string l = lines[i].Trim();

                //end where profile are
                if (l.StartsWith("</commProfile>"))
                {
                    m_iEnd = i;
                    return m_iEnd;
                }
                else if (l.StartsWith("<commProfileType"))
                {
                    var split = new string[] { "<commProfileType>", "</commProfileType>" };

                    // "<commProfileType>PS</commProfileType>" yields "PS".
                    string[] sa = l.Split(split, StringSplitOptions.RemoveEmptyEntries);
                    if (sa.GetLength(0) != 1)
                    {
                        new Exception("Could not extract Profile's Type at line " + i.ToString() + ".");
                    }

                    m_sType = sa[0];
                }
            }

            new Exception("Invalid Profile found starting at line " + iStart.ToString() + ".");
            return -1;
        }

        /// <summary>
        /// Filters on the raw type but stores the display name; for example, the raw type "PS" is
        /// listed as "Presence Profile".
        /// </summary>
        public void GetSelectedProfile(String sUser, String sSet, List<string> listTypes, SuperDataSet data)
        {
            if (listTypes.Contains(m_sType))
            {
                data.DTProfile.AddDTProfileRow( true, sUser, sSet, ProfileType.GetDisplayType(m_sType));
            }
        }




        /// <summary>
        /// Copies the whole block, including its opening and closing lines, only when the Boolean
        /// overload keeps it.
        /// </summary>
        public void Save(string sUser, string sSet, StreamWriter file, SuperDataSet data, string[] lines)
        {
            if (Save(sUser, sSet, data))
            {
                for (int i = m_iStart; i <= m_iEnd; ++i)
                {
                    file.WriteLine(lines[i]);
                }
            }
        }


        /// <summary>
        /// Uses the first DTProfile row that matches the user, the set and the display type.
        /// Returns true when that row's Select is false, and also true when no row matches, so
        /// profiles that are not listed are kept.
        /// </summary>
        public Boolean Save(string sUser, string sSet,SuperDataSet data)
        {
            foreach (DataRow row in data.DTProfile.Rows) //firstly it will check if it is matching with the certain user
            {
                if (row["User"].ToString() == sUser && row["Set"].ToString() == sSet && row["Type"].ToString()==ProfileType.GetDisplayType(m_sType))
                {
                    return (!(bool)row["Select"]);
                }
            }

            return true;
        }
    }
}
