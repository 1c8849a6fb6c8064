/*
 * Parses the contacts owned by a user from the shared line array and writes the kept ones back.
 * Load builds a container whose children each come from LoadContact and carry their line range and
 * display name. GetSelectedContact lists those names in DTContact. Save copies back only the
 * children whose matching row has Select false, and returns how many it wrote.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;

namespace Galdevia.ProVision.SuperTool.Model
{
    class Contact
    {

        private int m_iStart = -1;
        private int m_iEnd = -1;

        private string m_sContact;
        private List<Contact> m_Contact = new List<Contact>();

        public int Start
        {
            get { return m_iStart; }
        }

        public int End
        {
            get { return m_iEnd; }
        }

        public string sContact
        {
            get { return m_sContact; }
        }


        /// <summary>
        /// Scans from iStart inclusive and returns the index of the "&lt;/ownedContacts&gt;" line,
        /// so the container's range ends on its own closing tag.
        /// </summary>
        public int Load(int iStart, string[] lines)
        {
            m_iStart = iStart;

            for (int i = iStart; i < lines.GetLength(0); ++i)
            {
                string l = lines[i].Trim();

                //end where ownedContacts are
                if (l.StartsWith("</ownedContacts>"))
                {
                    m_iEnd = i;
                    return m_iEnd;
                }
                else if (l.StartsWith("<contact>"))
                {
                    Contact contact = new Contact();
                    // Moves i to the child's closing line so that scanning continues after it.
                    i = contact.LoadContact(i, lines);
                    m_Contact.Add(contact);
                }
            }

            new Exception("Invalid Contact found starting at line " + iStart.ToString() + ".");
            return -1;
        }

        /// <summary>
        /// Begins on the line after "&lt;contact&gt;" and returns the index of "&lt;/contact&gt;".
        /// Throws if the array ends first.
        /// </summary>
        public int LoadContact(int iStart, string[] lines)
        {
            {
                m_iStart = iStart;
                for (int x = iStart + 1; x < lines.GetLength(0); ++x)
                {
                    string l = lines[x].Trim();

                    if (l.StartsWith("</contact>"))
                    {
                        m_iEnd = x;
                        return m_iEnd;
                    }

                    else if (l.StartsWith("<displayName>"))
                    {
                        var split = new string[] { "<displayName>", "</displayName>" };

                        // "<displayName>Jo</displayName>" splits into the single entry "Jo".
                        string[] sa = l.Split(split, StringSplitOptions.RemoveEmptyEntries);
                        if (sa.GetLength(0) != 1)
                        {
                            new Exception("Could not extract User's Name at line " + x.ToString() + ".");
                        }

                        m_sContact = sa[0];
                    }

                }
                throw new Exception("Invalid Display Name found starting at line " + iStart.ToString() + "."); //in case of any error
            }
        }

        /// <summary>
        /// Uses the children of the passed contact, one row each, each starting with true.
        /// </summary>
        public void GetSelectedContact(String sUser, SuperDataSet data, Contact contact)
        {
            foreach (Contact h in contact.m_Contact)
            {
                data.DTContact.AddDTContactRow(true, sUser, h.m_sContact);
            }
        }




        /// <summary>
        /// Returns the number of child blocks written. The line just above the first child is
        /// written once, before the first kept child. When nothing is kept, not even that line is
        /// written.
        /// </summary>
        public int Save(string sUser, Contact contact, StreamWriter file, DataTable dt, string[] lines)
        {
            int cnt = 0;
            int adjust = 0;
            foreach (DataRow row in dt.Rows) //firstly it will check if it is matching with the certain user
            {
                if (row["User"].ToString() == sUser)
                {
                    foreach (Contact h in m_Contact) //Go with the rows for each user
                    {
                        //this is to adjust the line skip required for the first element in the Contact list
                        adjust = m_Contact[0].m_iStart - 1;
                        if (row["Contact"].ToString() == h.m_sContact && (!(bool)row["Select"])) //further if they match and Select is false then write all the details in the transmitted file
                        {
                            if(cnt < 1)

                                file.WriteLine(lines[adjust]);
                            ++cnt;
                            for (int x = h.m_iStart; x <= h.m_iEnd; ++x)
                            {
                                file.WriteLine(lines[x]);
                            }
                        }
                    }
                }
            }
            return cnt;
        }
    }
}
