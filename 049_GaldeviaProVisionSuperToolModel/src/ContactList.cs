/*
 * Reads one contact-list members block from the shared line array and later copies it back whole
 * unless it is deselected. Load records the block's range and a member value.
 * GetSelectedContactList puts that value into DTContactList. Save writes the whole range for each
 * matching row with Select false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;

namespace Galdevia.ProVision.SuperTool.Model
{
    class ContactList
    {
        private int m_iStart = -1;
        private int m_iEnd = -1;

        private string m_sContactList;
        private List<ContactList> m_ContactList = new List<ContactList>();
        public int Start
        {
            get { return m_iStart; }
        }

        public int End
        {
            get { return m_iEnd; }
        }

        public string ContactLists
        {
            get { return m_sContactList; }
        }


        /// <summary>
        /// Starts after the opening line and returns the index of "&lt;/members&gt;", which becomes
        /// the block's last line.
        /// </summary>
        public int Load(int iStart, string[] lines)
        {
            m_iStart = iStart;
            for (int i = iStart+1; i < lines.GetLength(0); ++i)
            {
                string l = lines[i].Trim();

                //end where members are
                if (l.StartsWith("</members>"))
                {
                    m_iEnd = i;
                    return m_iEnd;
                }
                else if (l.StartsWith("<memberUser>"))
                {
                    var split = new string[] { "<memberUser>", "</memberUser>" };

                    string[] sa = l.Split(split, StringSplitOptions.RemoveEmptyEntries);
                    if (sa.GetLength(0) != 1)
                    {
                        new Exception("Could not extract members's Name at line " + i.ToString() + ".");
                    }

                    // Each "<memberUser>" or "<memberContact>" line overwrites the stored value,
                    // so when there are several members, only the last one read is kept.
                    m_sContactList = sa[0];
                }
                else if(l.StartsWith("<memberContact>"))
                {
                    var split = new string[] { "<memberContact>", "</memberContact>" };

                    string[] sa = l.Split(split, StringSplitOptions.RemoveEmptyEntries);
                    if (sa.GetLength(0) != 1)
                    {
                        new Exception("Could not extract members's Name at line " + i.ToString() + ".");
                    }

                    m_sContactList = sa[0];
                }
            }

            new Exception("Invalid Conatct list found starting at line " + iStart.ToString() + ".");
            return -1;
        }

        /// <summary>
        /// Adds one row for the value of the passed list, starting with true; no row is added for
        /// each member.
        /// </summary>
        public void GetSelectedContactList(String sUser, SuperDataSet data, ContactList contactList)
        {
                data.DTContactList.AddDTContactListRow(true, sUser, contactList.ContactLists);

        }




        /// <summary>
        /// Matches both the User column and the "Contact" column against the stored value. The
        /// block is written once for each matching row with Select false, so duplicate rows write
        /// it more than once.
        /// </summary>
        public void Save(string sUser, ContactList contactList, StreamWriter file, DataTable dt, string[] lines)
        {
            foreach (DataRow row in dt.Rows) //firstly it will check if it is matching with the certain user
            {
                if (row["User"].ToString() == sUser && row["Contact"].ToString() == m_sContactList)
                {
                    if (!(bool)row["Select"])
                    {
                        //transfer the lines
                        for (int x = m_iStart; x <= m_iEnd; ++x)
                        {
                            file.WriteLine(lines[x]);
                        }
                        
                    }
                }
            }

        }
    }
}
