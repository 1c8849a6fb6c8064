/*
 * Models one communication profile set: its line range, name, profiles and handle lists, all of
 * which index the shared line array. Load builds the children. GetSelectedProfiles and
 * GetSelectedHandle fill data tables tagged with the set name, and ProfileChangeCnt counts
 * deselected profiles. Save rewrites the set keeping only the kept profiles, while SaveHandle
 * rewrites it keeping only the kept handles. Both copy the surrounding lines verbatim.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Galdevia.ProVision.SuperTool.Model
{
    class Set
    {
        private int m_iStart = -1;
        private int m_iEnd = -1;

        private string m_sName;
        private List<Profile> m_profiles = new List<Profile>();
        private List<Handle> m_lsthandles = new List<Handle>();

        public int Start
        {
            get { return m_iStart; }
        }

        public int End
        {
            get { return m_iEnd; }
        }

        public List<string> Types
        {
            get
            {
                List<string> lsTypes = new List<string>();

                foreach (Profile p in m_profiles)
                {
                    if (!lsTypes.Contains(p.Type))
                    {
                        lsTypes.Add(p.Type);
                    }
                }

                return lsTypes;
            }
        }



        /// <summary>
        /// Starts after the opening line and returns the index of the "&lt;/commProfileSet" line.
        /// Each child's Load returns that child's own end, which moves i past the child.
        /// </summary>
        public int Load(int iStart, string[] lines)
        {
            m_iStart = iStart;

            for (int i = iStart + 1; i < lines.GetLength(0); ++i)
            {
                string l = lines[i].Trim();

                if (l.StartsWith("</commProfileSet"))
                {
                    m_iEnd = i;
                    return m_iEnd;
                }
                else if (l.StartsWith("<commProfileSetName"))
                {
                    var split = new string [] {"<commProfileSetName>", "</commProfileSetName>" };
                    
                    string[] sa = l.Split(split, StringSplitOptions.RemoveEmptyEntries);
                    if (sa.GetLength(0) != 1)
                    {
                        // Here a set name that cannot be extracted stops the load.
                        throw new Exception("Could not extract Set's Name at line " + i.ToString() + ".");
                    }
                    m_sName = sa[0];
                }
                else if (l.StartsWith("<commProfile "))
                {
                    // The trailing space in "<commProfile " keeps "<commProfileSetName" and
                    // "<commProfileType" lines out of this branch.
                    Profile p = new Profile();
                    i = p.Load(i, lines);
                    m_profiles.Add(p);
                }
                else if (l.StartsWith("<handleList"))
                {
                    Handle hndl = new Handle();
                    i = hndl.Load(i, lines);
                    m_lsthandles.Add(hndl);
                }
            }

            new Exception("Invalid Set found starting at line " + iStart.ToString() + ".");
            return -1;
        }

        public void GetSelectedProfiles(String sUser, List<string> listTypes, SuperDataSet data)
        {
            foreach (Profile p in m_profiles)
            {
                p.GetSelectedProfile(sUser, m_sName, listTypes, data);
            }
        }

        public void GetSelectedHandle(String sUser, SuperDataSet data)
        {
            foreach (Handle hndl in m_lsthandles)
            {
                hndl.GetSelectedHandle(sUser, m_sName, data, hndl);
            }
        }

        /// <summary>
        /// A profile is counted when its Boolean Save returns false, which means its DTProfile row
        /// has Select true.
        /// </summary>
        public int ProfileChangeCnt(string sUser, SuperDataSet data)
        {
            int iCnt = 0;
            foreach (Profile p in m_profiles)
            {
                if( !p.Save(sUser, m_sName, data) )
                {
                    ++iCnt;
                }
            }
            return iCnt;
        }


        public void Save(string sUser, StreamWriter file, SuperDataSet data, string[] lines)
        {
            // Becomes true as soon as any profile is kept; the loop below stops at the first one.
            bool bWriteProfile = false;
            foreach (Profile p in m_profiles)
            {
                if (p.Save(sUser, m_sName, data))
                {
                    bWriteProfile = true;
                    break;
                }
            }

            //Beginning of Set could have sections not effected by profile changes
            int iEnd = m_iStart;
            // When the set has no profiles, iEnd stays at m_iStart, and the whole set is copied
            // unchanged.
            if (m_profiles.Count > 0)
            {
                int iStart = m_profiles[0].Start;
                if (!bWriteProfile) //if no profile is fond, ensure there was no additioanl text reserved to roll over until next set, not in a profile.
                {
                    --iStart;
                }

                for (int i = m_iStart; i < iStart; ++i)
                {
                    file.WriteLine(lines[i]);
                }

                foreach (Profile p in m_profiles)
                {
                    p.Save(sUser, m_sName, file, data, lines);
                }

                iEnd = m_profiles[m_profiles.Count - 1].End + 1;
                if (!bWriteProfile) //same as above.
                {
                    ++iEnd;
                }
            }

            // Write the remain portion of the set
            for (int i = iEnd; i <= m_iEnd; ++i)
            {
                file.WriteLine(lines[i]);
            }
        }

        
        /// <summary>
        /// Copies the lines before the first handle list, lets every list write its kept handles,
        /// and then copies from the end of the last list to the end of the set.
        /// </summary>
        public void SaveHandle(string sUser, StreamWriter file, SuperDataSet data, string[] lines)
        {
            int adjust = m_iStart;
            if (m_lsthandles.Count > 0)
            {
                int iCnt = 0;

                int iStart = m_lsthandles[0].Start;

                for (int i = m_iStart; i < iStart; ++i)
                {
                    file.WriteLine(lines[i]);
                }

                foreach (Handle hndl in m_lsthandles)
                {
                    iCnt = hndl.Save(sUser, m_sName, hndl, file, data.DTHandle, lines);
                }

                //to adjust the number of new lines
                adjust = iCnt > 0? m_lsthandles[m_lsthandles.Count - 1].End : m_lsthandles[m_lsthandles.Count - 1].End + 1;
            }

            // Write the remain portion of the set
            for (int i = adjust; i <= m_iEnd; ++i)
            {
                file.WriteLine(lines[i]);
            }
        }
    }

}
