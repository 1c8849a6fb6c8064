/*
 * Parses one user element of a line-based XML export, recording the line indexes where it starts
 * and ends and where its commPassword line is. Nested sections are handed to Set, localizedNames,
 * ContactList, Address and Contact objects, and the index each Load returns becomes the scan
 * position. Load reads every section kind, while LoadlocalizedNames, LoadAddress and LoadContact
 * each read only one kind. The GetSelected methods pass the login name to each section to fill a
 * SuperDataSet. Save later writes the user back from the same lines array, copying the lines
 * around the sections verbatim and letting the sections write themselves, with the section kind
 * chosen by the DataTable's name.
 */
namespace Galdevia.ProVision.SuperTool.Model
{
    using Galdevia.ProVision.SuperTool.Model;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;

    internal class User
    {
        /// <summary>
        /// Index of the opening user line in the lines array. It stays -1 until a Load method runs.
        /// </summary>
        private int m_iStart = -1;

        /// <summary>
        /// Index of the closing "&lt;/tns:user" line. It stays -1 unless a Load method found that
        /// line.
        /// </summary>
        private int m_iEnd = -1;

        private string m_sName;

        /// <summary>
        /// Filled from "&lt;commProfileSet" sections. Profile and handle saving both index into it.
        /// </summary>
        private List<Set> m_sets = new List<Set>();

        private List<localizedNames> m_localizedNames = new List<localizedNames>();

        private List<ContactList> m_ContactList = new List<ContactList>();

        private List<Address> m_Address = new List<Address>();

        private List<Contact> m_Contact = new List<Contact>();

        private List<Handle> m_handle = new List<Handle>();

        /// <summary>
        /// Only the index is kept, and AddComPassword reads the line's text at save time. If no
        /// line is found the value stays -1, so Save copies every line unchanged.
        /// </summary>
        private int m_iCommPasswordLine = -1;

        /// <summary>
        /// Written into an empty commPassword line of a user written out for a selected non-profile
        /// table.
        /// </summary>
        private const string DEFAULT_COM_PASSWORD = "123456";
         
        /// <summary>
        /// Builds a new list on each read: the union of every set's types with duplicates dropped,
        /// kept in first-seen order across sets.
        /// </summary>
        public List<string> Types
        {
            get
            {
                List<string> types = new List<string>();
                foreach (Set set in m_sets)
                {
                    foreach (string type in set.Types)
                    {
                        if (!types.Contains(type))
                        {
                            types.Add(type);
                        }
                    }
                }

                return types;
            }
        }

        /// <summary>
        /// Lists the same display names as the dictionary in Tables, in the same order.
        /// </summary>
        private List<string> Tables
        {
            get
            {
                return new List<string>() { "Sip user localized names", "Sip user Associated contacts", "Sip user address", "Sip user privte contacts", "Sip user communication profile address" };
            }
        }

        public int Start
        {
            get
            {
                return m_iStart;
            }
        }

        public int End
        {
            get
            {
                return m_iEnd;
            }
        }

        /// <summary>
        /// Scans forward from the line after iStart, matching each trimmed line by its prefix. It
        /// returns the index of the closing user line, or -1 when the array ends first.
        /// </summary>
        public int Load(int iStart, string[] lines)
        {
            m_iStart = iStart;

            for (int i = iStart + 1; i < lines.GetLength(0); i++)
            {                
                string sLine = lines[i].Trim();
                // The prefix match on "</tns:user" ends the user whatever attributes or whitespace
                // follow the tag name.
                if (sLine.StartsWith("</tns:user"))
                {
                    this.m_iEnd = i;

                    return this.m_iEnd;
                }
                else if (sLine.StartsWith("<loginName"))
                {
                    string[] arrSeparator = { @"<loginName>", @"</loginName>" };
                    // For example, "<loginName>u1</loginName>" splits into { "u1" }. An empty
                    // element yields no entries, so arrName[0] then throws
                    // IndexOutOfRangeException.
                    string [] arrName = sLine.Split(arrSeparator, StringSplitOptions.RemoveEmptyEntries);
                    if (arrName.GetLength(0) != 1)
                    {
                        new Exception("Could not extract User's Name at line " + i.ToString() + ".");
                    }
                    m_sName = arrName[0];
                }
                else if (sLine.StartsWith("<commPassword>"))
                {
                    // Only "<commPassword>" with the closing bracket matches, so the empty-element
                    // form that AddComPassword fills is caught here.
                    m_iCommPasswordLine = i;
                }
                else if (sLine.StartsWith("<commProfileSet"))
                {
                    Set set = new Set();
                    // The section loader returns an index that replaces i, and the loop's i++ then
                    // resumes on the line after it. This keeps the section's inner lines from
                    // being matched again here.
                    i = set.Load(i, lines);
                    m_sets.Add(set);
                }
                else if (sLine.StartsWith("<localizedNames"))
                {
                    localizedNames localizedNames = new localizedNames();
                    i = localizedNames.Load(i, lines);
                    m_localizedNames.Add(localizedNames);
                }                
                else if (sLine.StartsWith("<members"))
                {
                    ContactList contactlist = new ContactList();
                    i = contactlist.Load(i, lines);
                    m_ContactList.Add(contactlist);
                }
                else if (sLine.StartsWith("<address"))
                {
                    Address address = new Address();
                    i = address.Load(i, lines);
                    m_Address.Add(address);
                }
                else if (sLine.StartsWith("<ownedContacts"))
                {
                    Contact contact = new Contact();
                    i = contact.Load(i, lines);
                    m_Contact.Add(contact);
                }
                
            }
            new Exception("Invalid User found starting at line " + iStart.ToString() + ".");
            return -1;
        }

        /// <summary>
        /// Same scan as Load, but only localizedNames sections are collected. Lines of every other
        /// section are stepped over one by one.
        /// </summary>
        public int LoadlocalizedNames(int iStart, string[] lines)
        {
            m_iStart = iStart;

            for (int i = iStart + 1; i < lines.GetLength(0); i++)
            {
                string sLine = lines[i].Trim();
                if (sLine.StartsWith("</tns:user"))
                {
                    this.m_iEnd = i;

                    return this.m_iEnd;
                }
                else if (sLine.StartsWith("<loginName"))
                {
                    string[] arrSeparator = { @"<loginName>", @"</loginName>" };
                    string[] arrName = sLine.Split(arrSeparator, StringSplitOptions.RemoveEmptyEntries);
                    if (arrName.GetLength(0) != 1)
                    {
                        new Exception("Could not extract User's Name at line " + i.ToString() + ".");
                    }
                    m_sName = arrName[0];
                }
                else if (sLine.StartsWith("<commPassword>"))
                {
                    m_iCommPasswordLine = i;
                }
                else if (sLine.StartsWith("<localizedNames"))
                {
                    localizedNames localizedNames = new localizedNames();
                    i = localizedNames.Load(i, lines);
                    m_localizedNames.Add(localizedNames);
                }
               
               
            }
            new Exception("Invalid User found starting at line " + iStart.ToString() + ".");
            return -1;
        }
        /// <summary>
        /// Same scan as Load, restricted to "&lt;address" sections.
        /// </summary>
        public int LoadAddress(int iStart, string[] lines)
        {
            m_iStart = iStart;

            for (int i = iStart + 1; i < lines.GetLength(0); i++)
            {
                string sLine = lines[i].Trim();
                if (sLine.StartsWith("</tns:user"))
                {
                    this.m_iEnd = i;

                    return this.m_iEnd;
                }
                else if (sLine.StartsWith("<loginName"))
                {
                    string[] arrSeparator = { @"<loginName>", @"</loginName>" };
                    string[] arrName = sLine.Split(arrSeparator, StringSplitOptions.RemoveEmptyEntries);
                    if (arrName.GetLength(0) != 1)
                    {
                        new Exception("Could not extract User's Name at line " + i.ToString() + ".");
                    }
                    m_sName = arrName[0];
                }
                else if (sLine.StartsWith("<commPassword>"))
                {
                    m_iCommPasswordLine = i;
                }
                else if (sLine.StartsWith("<address"))
                {
                    Address address = new Address();
                    i = address.Load(i, lines);
                    m_Address.Add(address);
                }
            }
            new Exception("Invalid User found starting at line " + iStart.ToString() + ".");
            return -1;
        }

        /// <summary>
        /// Same scan as Load, restricted to "&lt;ownedContacts" sections.
        /// </summary>
        public int LoadContact(int iStart, string[] lines)
        {
            m_iStart = iStart;

            for (int i = iStart + 1; i < lines.GetLength(0); i++)
            {
                string sLine = lines[i].Trim();
                if (sLine.StartsWith("</tns:user"))
                {
                    this.m_iEnd = i;

                    return this.m_iEnd;
                }
                else if (sLine.StartsWith("<loginName"))
                {
                    string[] arrSeparator = { @"<loginName>", @"</loginName>" };
                    string[] arrName = sLine.Split(arrSeparator, StringSplitOptions.RemoveEmptyEntries);
                    if (arrName.GetLength(0) != 1)
                    {
                        new Exception("Could not extract User's Name at line " + i.ToString() + ".");
                    }
                    m_sName = arrName[0];
                }
                else if (sLine.StartsWith("<commPassword>"))
                {
                    m_iCommPasswordLine = i;
                }
                else if (sLine.StartsWith("<ownedContacts"))
                {
                    Contact contact = new Contact();
                    i = contact.Load(i, lines);
                    m_Contact.Add(contact);
                }


            }
            new Exception("Invalid User found starting at line " + iStart.ToString() + ".");
            return -1;
        }

        /// <summary>
        /// Each set receives this user's login name along with the chosen types.
        /// </summary>
        public void GetSelectedProfiles(List<string> listTypes, SuperDataSet data)
        {
            foreach (Set set in m_sets)
            {
                set.GetSelectedProfiles(m_sName, listTypes, data);
            }
        }

        public void GetSelectedLocalizedNames(SuperDataSet data)
        {
            foreach (localizedNames localizedNames in m_localizedNames)
            {
                localizedNames.GetSelectedlocalizedName(m_sName, data, localizedNames);
            }
        }
        public void GetSelectedContactList(SuperDataSet data)
        {
            foreach (ContactList contactlist in m_ContactList)
            {
                contactlist.GetSelectedContactList(m_sName, data, contactlist);
            }
        }
        public void GetSelectedAddress(SuperDataSet data)
        {
            foreach (Address address in m_Address)
            {
                address.GetSelectedAddress(m_sName, data, address);
            }
        }
        public void GetSelectedContact(SuperDataSet data)
        {
            foreach (Contact contact in m_Contact)
            {
                contact.GetSelectedContact(m_sName, data, contact);
            }
        }

        /// <summary>
        /// Handles are gathered through the profile sets.
        /// </summary>
        public void GetSelectedHandle(SuperDataSet data)
        {             
            foreach (Set set in m_sets)
            {
                set.GetSelectedHandle(m_sName, data);
            }           
        }

        /// <summary>
        /// Writes nothing unless dt has a row selected for this user. Each branch follows the same
        /// shape: it copies the lines from m_iStart up to the first section, lets every section
        /// write itself, then copies the tail up to and including m_iEnd. Each branch indexes the
        /// first and last entry of its list, so the user must have loaded at least one section of
        /// that kind.
        /// </summary>
        public void Save(StreamWriter file, SuperDataSet data, DataTable dt, string[] lines)
        {
            if (this.Save(dt))
            {
                if (dt.TableName == "DTProfile")
                {
                    // The profile branch drops the commPassword line from the output, while every
                    // other branch writes it through AddComPassword.
                    for (int i = m_iStart; i < m_sets[0].Start; i++)
                    {
                        if (i != m_iCommPasswordLine)
                        {                       
                            file.WriteLine(lines[i]);
                        }
                    }
                
                    foreach (Set set in m_sets)
                    {
                        set.Save(m_sName, file, data, lines);
                    }
                         
                    // The tail starts after the last set's End line and finishes with the closing
                    // user line at m_iEnd.
                    for (int i = m_sets[m_sets.Count - 1].End + 1; i <= m_iEnd; i++)
                    {
                        file.WriteLine(lines[i]);
                    }
                }
                else if (dt.TableName == "DTLocalizedNames")
                {
                    for (int i = m_iStart; i < m_localizedNames[0].Start; i++)
                    {
                        if (i != m_iCommPasswordLine)
                        {
                            file.WriteLine(lines[i]);
                        }
                        else
                        {
                            AddComPassword(file, lines[i]);
                        }
                    }
                
                    foreach (localizedNames localizedNames in m_localizedNames)
                    {
                        localizedNames.Save(m_sName, localizedNames, file, dt, lines);
                    }

                    for (int i = m_localizedNames[m_localizedNames.Count - 1].End; i <= m_iEnd; i++)
                    {
                        file.WriteLine(lines[i]);
                    }

                }

                else if (dt.TableName == "DTContactList")
                {
                    for (int i = m_iStart; i < m_ContactList[0].Start; i++)
                    {
                        if (i != m_iCommPasswordLine)
                        {
                            file.WriteLine(lines[i]);
                        }
                        else
                        {
                            AddComPassword(file, lines[i]);
                        }
                    }

                    foreach (ContactList contactlist in m_ContactList)
                    {
                        contactlist.Save(m_sName, contactlist, file, dt, lines);
                    }

                    for (int i = m_ContactList[m_ContactList.Count - 1].End + 1; i <= m_iEnd; i++)
                    {
                        file.WriteLine(lines[i]);
                    }
                }

                else if (dt.TableName == "DTContact")
                {
                    // Overwritten on each pass of the loop below, so only the value returned by
                    // the last Contact.Save decides where the tail starts.
                    int saveFlag = 0;
               
                    for (int i = m_iStart; i < m_Contact[0].Start; i++)
                    {
                        if (i != m_iCommPasswordLine)
                        {
                            file.WriteLine(lines[i]);
                        }
                        else
                        {
                            AddComPassword(file, lines[i]);
                        }
                    }

                    foreach (Contact contact in m_Contact)
                    {
                        saveFlag = contact.Save(m_sName, contact, file, dt, lines);
                    }

                    for (int i = saveFlag > 0 ? m_Contact[m_Contact.Count - 1].End : m_Contact[m_Contact.Count - 1].End + 1; i <= m_iEnd; i++)
                    {
                        file.WriteLine(lines[i]);
                    }
                }
                else if (dt.TableName == "DTAddress")
                {
                    for (int i = m_iStart; i < m_Address[0].Start; i++)
                    {
                        if (i != m_iCommPasswordLine)
                        {
                            file.WriteLine(lines[i]);
                        }
                        else
                        {
                            AddComPassword(file, lines[i]);
                        }
                    }

                    foreach (Address Address in m_Address)
                    {
                        Address.Save(m_sName, Address, file, dt, lines);
                    }

                    for (int i = m_Address[m_Address.Count - 1].End; i <= m_iEnd; i++)
                    {
                        file.WriteLine(lines[i]);
                    }
                }
                else if (dt.TableName == "DTHandle")
                {
                    // Handle output opens with the same header lines as profile output, but keeps
                    // the commPassword line.
                    for (int i = m_iStart; i < m_sets[0].Start; i++)
                    {
                        //if i==m_iCommPasswordLine write the password, or the default where it is empty
                        if(i!= m_iCommPasswordLine)
                        { 
                            file.WriteLine(lines[i]);
                        }
                        else
                        {
                            AddComPassword(file, lines[i]);
                        }
                    }
                
                    foreach (Set set in m_sets)
                    {
                        set.SaveHandle(m_sName, file, data, lines);
                    }
                    for (int i = m_sets[m_sets.Count - 1].End + 1; i <= m_iEnd; i++)
                    {
                        file.WriteLine(lines[i]);
                    }
                }
            }

        }                
                    

        /// <summary>
        /// True as soon as any row has User equal to this login name and Select true. Select is
        /// cast to bool, so a DBNull there throws InvalidCastException.
        /// </summary>
        public bool Save(DataTable dt)
        {
            foreach (DataRow row in dt.Rows)
            {
                if (row["User"].ToString() == m_sName && (bool)row["Select"] == true)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The first non-empty table in this order decides the result, and the rest are ignored. It
        /// returns false only when every table checked is empty.
        /// </summary>
        public bool Save(SuperDataSet data)
        {
            if (data.DTProfile.Count > 0)
                 return this.Save(data.DTProfile);
            else if (data.DTLocalizedNames.Count > 0)
                return this.Save(data.DTLocalizedNames);
            else if (data.DTProfile.Count > 0)
                return this.Save(data.DTProfile);
            else if (data.DTContact.Count > 0)
                return this.Save(data.DTContact);
            else if (data.DTContactList.Count > 0)
                return this.Save(data.DTContactList);
            else if (data.DTHandle.Count > 0)
                return this.Save(data.DTHandle);
            else
            return (data.DTAddress.Count > 0) ? Save(data.DTAddress) : false;
        }

        /// <summary>
        /// Sums the per-set counts for this user.
        /// </summary>
        public int ProfileChangeCnt(SuperDataSet data)
        {
            int iCount = 0;

            foreach (Set set in m_sets)
            {
                iCount += set.ProfileChangeCnt(m_sName, data);
            }
            return iCount;
        }

        /// <summary>
        /// Writes the commPassword line as read; an empty element gets the default inserted after
        /// the first '&gt;'.
        /// </summary>
        public void AddComPassword(StreamWriter file, string line)
        {
            // For example, "  <commPassword></commPassword>" strips to "", so "123456" is inserted
            // after the first '>' and the line becomes "  <commPassword>123456</commPassword>",
            // keeping its indentation. A non-empty password is written as read.
            string password = line.Replace("<commPassword>", "").Replace("</commPassword>", "").Trim();
            if (password.Length < 1)
            {
                line = line.Insert(line.IndexOf(">") + 1, DEFAULT_COM_PASSWORD);
            }

            file.WriteLine(line);
        }
    }
}
