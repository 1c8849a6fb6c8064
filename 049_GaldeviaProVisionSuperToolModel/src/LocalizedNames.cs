/*
 * Parses a user's localized names from the shared line array and writes back the kept locales.
 * Load builds a container of children read by LoadlocalizedName, each holding its line range and
 * locale value. GetSelectedlocalizedName lists those locales in DTLocalizedNames. Save writes the
 * container's opening line followed by the unselected children.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;

namespace Galdevia.ProVision.SuperTool.Model
{
    class localizedNames
    {
        private int m_iStart = -1;
        private int m_iEnd = -1;

        private string m_sLocalizedName;
        private List<localizedNames> m_localizedNames = new List<localizedNames>();

        public int Start
        {
            get { return m_iStart; }
        }

        public int End
        {
            get { return m_iEnd; }
        }

        public string LocalizedName
        {
            get { return m_sLocalizedName; }
        }


        /// <summary>
        /// Starts after the opening line and returns the index of the "&lt;/localizedNames&gt;"
        /// line.
        /// </summary>
        public int Load(int iStart, string[] lines)
        {
            m_iStart = iStart;
            for (int i = iStart+1; i < lines.GetLength(0); ++i)
            {
                string l = lines[i].Trim();

                //end where localizedNames are
                if (l.StartsWith("</localizedNames>"))
                {
                    m_iEnd = i;
                    return m_iEnd;
                }
                else if (l.StartsWith("<localizedName>"))
                {
                    localizedNames names = new localizedNames();
                    // Moves i to the child's closing line, so the next iteration reads past it.
                    i = names.LoadlocalizedName(i, lines);
                    m_localizedNames.Add(names);
                }
            }

            new Exception("Invalid Localized Name found starting at line " + iStart.ToString() + ".");
            return -1;
        }

        /// <summary>
        /// Scans from the "&lt;localizedName&gt;" line itself and returns the index of the first
        /// line starting with "&lt;/localizedName&gt;". Throws if no such line follows.
        /// </summary>
        public int LoadlocalizedName(int iStart, string[] lines)
        {
            {
                m_iStart = iStart;
                for (int x = iStart; x < lines.GetLength(0); ++x)
                {
                    string l = lines[x].Trim();

                    if (l.StartsWith("</localizedName>"))
                    {
                        m_iEnd = x;
                        return m_iEnd;
                    }
                    //get the local here
                    else if (l.StartsWith("<locale>"))
                    {
                        var split = new string[] { "<locale>", "</locale>" };

                        // "<locale>fr_FR</locale>" splits into the single entry "fr_FR".
                        string[] sa = l.Split(split, StringSplitOptions.RemoveEmptyEntries);
                        if (sa.GetLength(0) != 1)
                        {
                            new Exception("Could not extract Localized Name at line " + x.ToString() + ".");
                        }

                        // The stored value is the locale text, which is what Save compares with
                        // the "Locale" column.
                        m_sLocalizedName = sa[0];
                    }

                }
                throw new Exception("Invalid Localized Name found starting at line " + iStart.ToString() + "."); //in case of any error
            }
        }

        /// <summary>
        /// Uses the children of the passed object; each row starts with true, followed by the user
        /// and the locale.
        /// </summary>
        public void GetSelectedlocalizedName(String sUser, SuperDataSet data, localizedNames localizedName)
        {
            foreach (localizedNames h in localizedName.m_localizedNames)
            {
                data.DTLocalizedNames.AddDTLocalizedNamesRow(true, sUser, h.m_sLocalizedName);
            }
        }

        /// <summary>
        /// Writes the section's opening line once, then the unselected locales of the user's rows.
        /// </summary>
        public void Save(string sUser, localizedNames LocalizedNames, StreamWriter file, DataTable dt, string[] lines)
        {
            // Written unconditionally, so the opening line appears even when every locale is
            // deselected. The closing line at m_iEnd is not written here.
            file.WriteLine(lines[m_iStart]);
            foreach (DataRow row in dt.Rows) //firstly it will check if it is matching with the certain user
            {
                if (row["User"].ToString() == sUser)
                {
                    foreach (localizedNames h in m_localizedNames) //Go with the rows for each user
                    {
                        // A child is written once for each matching row, in the order of dt's
                        // rows.
                        if (row["Locale"].ToString() == h.LocalizedName && (!(bool)row["Select"])) //further if they match and Select is false then write all the details in the transmitted file
                        {
                            for (int x = h.m_iStart; x <= h.m_iEnd; ++x)
                            {
                                file.WriteLine(lines[x]);
                            }
                        }
                    }
                }
            }
         }
    }
}
