/*
 * Parses handle lists inside a communication profile set and writes the kept handles back. A
 * list-level Handle built by Load holds child Handles from LoadHandle, each with its line range
 * and handle name. GetSelectedHandle lists the names in DTHandle, keyed by user and set, and the
 * file-writing Save copies the kept children. The Boolean Save only answers whether a named handle
 * is kept, but it also rewrites this object's range.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;

namespace Galdevia.ProVision.SuperTool.Model
{
    class Handle
    {
        private int m_iStart = -1;
        private int m_iEnd = -1;

        private string m_sHandleName;
        private List<Handle> m_handles = new List<Handle>();

        public int Start
        {
            get { return m_iStart; }
        }

        public int End
        {
            get { return m_iEnd; }
        }


        /// <summary>
        /// Starts after the "&lt;handleList" line and returns the index of the "&lt;/handleList"
        /// line.
        /// </summary>
        public int Load(int iStart, string[] lines)
        {
            m_iStart = iStart;

            for (int i = iStart + 1; i < lines.GetLength(0); ++i)
            {
                string l = lines[i].Trim();

                if (l.StartsWith("</handleList"))
                {
                    m_iEnd = i;
                    return m_iEnd;
                }
                else if (l.StartsWith("<handle"))
                {
                    // "<handleName" lines also begin with "<handle", but inside a handle they are
                    // consumed by LoadHandle, and the returned index moves i past them.
                    Handle hndl = new Handle();
                    i = hndl.LoadHandle(i, lines);
                    m_handles.Add(hndl);
                }
            }

            new Exception("Invalid Handle found starting at line " + iStart.ToString() + ".");
            return -1;
        }

        /// <summary>
        /// Unlike the list-level Load, scanning starts on the "&lt;handle" line itself, which
        /// matches neither test. Returns the index of the first "&lt;/handle" line, or throws when
        /// the array ends.
        /// </summary>
        public int LoadHandle(int iStart, string[] lines)
        {
            {
                m_iStart = iStart;
                for (int x = iStart; x < lines.GetLength(0); ++x)
                {
                    string l = lines[x].Trim();

                    if (l.StartsWith("</handle"))
                    {
                        m_iEnd = x;
                        return m_iEnd;
                    }

                    else if (l.StartsWith("<handleName"))
                    {
                        var split = new string[] { "<handleName>", "</handleName>" };

                        // "<handleName>h1</handleName>" splits into the single entry "h1".
                        string[] sa = l.Split(split, StringSplitOptions.RemoveEmptyEntries);
                        if (sa.GetLength(0) != 1)
                        {
                            new Exception("Could not extract User's Name at line " + x.ToString() + ".");
                        }

                        m_sHandleName = sa[0];
                    }

                }
                throw new Exception("Invalid Handle found starting at line " + iStart.ToString() + "."); //in case of any error
            }
        }

        /// <summary>
        /// Iterates the children of the passed list, adding one row each with true, the user, the
        /// set name and the handle name.
        /// </summary>
        public void GetSelectedHandle(String sUser, String sSet, SuperDataSet data, Handle hndl)
        {
            foreach (Handle h in hndl.m_handles)
            {
                data.DTHandle.AddDTHandleRow(true, sUser, sSet, h.m_sHandleName);
            }
        }


        /// <summary>
        /// Returns the number of handle blocks written for this user and set. Before the first kept
        /// handle, it writes the line preceding the first child once.
        /// </summary>
        public int Save(string sUser, string sSet, Handle handle, StreamWriter file, DataTable dt, string[] lines)
        {
            int iCnt = 0;
            int adjust = 0;
            foreach (DataRow row in dt.Rows) //firstly it will check if it is matching with the certain user
            {
                if (row["User"].ToString() == sUser && row["Set"].ToString() == sSet)
                {
                    foreach (Handle h in m_handles) //Go with the rows for each user
                    {
                        if (row["Name"].ToString() == h.m_sHandleName && (!(bool)row["Select"])) //further if they match and Select is false then write all the details in the transmitted file
                        {
                            if (iCnt < 1)
                            {
                                adjust = m_handles[0].m_iStart - 1;
                                file.WriteLine(lines[adjust]);
                            }
                            ++iCnt;
                            for (int x = h.m_iStart; x <= h.m_iEnd; ++x)
                            {
                                file.WriteLine(lines[x]);
                            }
                        }
                    }
                }
            }
            return iCnt;
        }


        /// <summary>
        /// Looks for the first row with this user and set whose Name matches a child. On a match it
        /// copies that child's Start and End into this object, so later reads of Start and End
        /// describe the child, and it returns true when Select is false. Returns true when no row
        /// matches.
        /// </summary>
        public Boolean Save(string sUser, string sSet, DataTable dt)
        {
            foreach (DataRow row in dt.Rows) //firstly it will check if it is matching with the certain user
            {
                if (row["User"].ToString() == sUser && row["Set"].ToString() == sSet)
                {
                    foreach (Handle h in m_handles) //Go with the rows for each user
                    {
                        if (row["Name"].ToString() == h.m_sHandleName)
                        {
                            m_iStart = h.m_iStart;
                            m_iEnd = h.m_iEnd;
                            return !(bool)row["Select"];
                        }
                    }
                }
            }

            return true;
        }
    }
}
