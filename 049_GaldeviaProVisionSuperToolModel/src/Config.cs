/*
 * Holds the whole configuration file as lines and splits the "<tns:users" root into User objects,
 * each owning a line range of that same array. Load must run first. The GetSelected methods then
 * fill the data set's tables user by user, and the count methods read the choices back. Save
 * rewrites the file by copying the text outside the users verbatim and letting each user write its
 * own part.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Data;


namespace Galdevia.ProVision.SuperTool.Model
{
    public class Config
    {
        /// <summary>
        /// The full input. Every User and nested object keeps indexes into this same array, so it
        /// must stay unchanged after Load.
        /// </summary>
        private string[] m_lines;
        private List<User> m_users = new List<User>();
        private int m_iStart = -1;
        private int m_iEnd = -1;

        public int UserCnt
        {
            get { return m_users.Count; }
        }

        /// <summary>
        /// Union of the types of every user, in the order first seen, with duplicates across users
        /// dropped. A new list is built on each read.
        /// </summary>
        public List<string> Types
        {
            get
            {
                List<string> listTypes = new List<string>();

                foreach (User u in m_users)
                {
                    List<string> lstypes = u.Types;
                    foreach (string s in lstypes)
                    {
                        if (!listTypes.Contains(s))
                        {
                            listTypes.Add(s);
                        }
                    }
                }
                return listTypes;
            }
        }
        /// <summary>
        /// A fixed list of five table names, independent of what was loaded.
        /// </summary>
        public List<string> Tables
        {
            get { return new List<string> { "Sip user localized names", "Sip user Associated contacts", "Sip user address", "Sip user privte contacts", "Sip user communication profile address"}; }
        }

        /// <summary>
        /// Counts the users for which User.Save(data) reports true.
        /// </summary>
        public int UserChangeCnt(SuperDataSet data)
        {
            int iCnt = 0;
            foreach (User u in m_users)
            {
                if (u.Save(data))
                {
                    ++iCnt;
                }
            }
            return iCnt;
        }

        /// <summary>
        /// Sums the per-user profile counts, but only over users for which User.Save(data) reports
        /// true; the other users add nothing.
        /// </summary>
        public int ProfileChangeCnt(SuperDataSet data)
        {
            int iCnt = 0;
            foreach (User u in m_users)
            {
                if (u.Save(data))
                {
                    iCnt += u.ProfileChangeCnt(data);
                }
            }
            return iCnt;
        }

        public void GetSelectedProfiles(List<string> listTypes, SuperDataSet data)
        {
            foreach (User u in m_users)
            {
                u.GetSelectedProfiles(listTypes, data);
            }
        }
        public void GetSelectedHandle(SuperDataSet data)
        {
            foreach (User u in m_users)
            {
                u.GetSelectedHandle(data);
            }
        }
        public void GetSelectedLocalizedNames(SuperDataSet data)
        {
            foreach (User u in m_users)
            {
                u.GetSelectedLocalizedNames(data);
            }
        }
        public void GetSelectedContactList(SuperDataSet data)
        {
            foreach (User u in m_users)
            {
                u.GetSelectedContactList(data);
            }
        }
        public void GetSelectedAddress(SuperDataSet data)
        {
            foreach (User u in m_users)
            {
                u.GetSelectedAddress(data);
            }
        }
        public void GetSelectedContact(SuperDataSet data)
        {
            foreach (User u in m_users)
            {
                u.GetSelectedContact(data);
            }

        }

        /// <summary>
        /// Needs at least one loaded user, because m_users[0] on an empty list throws. StreamWriter
        /// creates sFile or overwrites it.
        /// </summary>
        public void Save(string sFile, SuperDataSet data, DataTable dt)
        {
            StreamWriter file = new StreamWriter(sFile);

            // Tranfer the initial portion not loaded
            for (int i = 0; i < m_users[0].Start; ++i)
            {
                file.WriteLine(m_lines[i]);
            }

            foreach (User u in m_users)
            {
                // Each user writes its own range in load order. Lines between two users are left
                // to the users' Save.
                u.Save(file, data, dt, m_lines);
            }
            // Transfer the remaining lines
            for (int i = m_users[m_users.Count - 1].End + 1; i < m_lines.Count(); ++i)
            {
                // Copies everything after the last user's End, including the "</tns:users" line
                // and the rest of the file.
                file.WriteLine(m_lines[i]);
            }

            file.Close();
        }

        public void Load(string[] lines)
        {
            m_lines = lines;
            Load();
        }


        /// <summary>
        /// Lines before the root are skipped. Once the root is found, each "&lt;tns:user" line
        /// hands control to User.Load, whose returned index moves i past that user.
        /// </summary>
        private void Load()
        {
            for (int i = 0; i < m_lines.GetLength(0); ++i)
            {
                string l = m_lines[i].Trim();

                if (m_iStart < 0)
                {
                    // The match is on a prefix, so the root tag may carry attributes.
                    if (l.StartsWith("<tns:users"))
                    {
                        m_iStart = i;
                    }
                }
                else
                {
                    if (l.StartsWith("</tns:users"))
                    {
                        m_iEnd = i;
                        // Stops at the first closing root tag; any later lines are not scanned.
                        break;
                    }
                    else if (l.StartsWith("<tns:user"))
                    {
                        User u = new User();
                        i = u.Load(i, m_lines);
                        m_users.Add(u);
                    }
                }
            }

            // Both tags must be present, so a file without them fails here rather than later in
            // Save.
            if (m_iStart < 0)
            {
                throw new System.Exception("Could not find user root element");
            }
            else if (m_iEnd < 0)
            {
                throw new System.Exception("Could not find closing tag for user root element");
            }
        }
    }
}
