/*
 * Parses the address section of a user block out of a line array and later copies the kept
 * addresses back to an output file. A container Address is built by Load, which creates one child
 * Address for each "<address>" line through LoadAddress. Each child records its own first and last
 * line index and its name. GetSelectedAddress turns the children into DTAddress rows, and Save
 * writes the original lines of each child whose matching row has Select false, so Load must run
 * before either. AppConfig, in the same file, supplies the tool name and help file settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;

namespace Galdevia.ProVision.SuperTool.Model
{
    class Address
    {
        /// <summary>
        /// Indexes into the shared lines array, -1 until Load or LoadAddress sets them. Save treats
        /// both bounds as inclusive when it copies a block.
        /// </summary>
        private int m_iStart = -1;
        private int m_iEnd = -1;

        private string m_sAddress;
        /// <summary>
        /// Filled only on the container object; the lists of the children themselves stay empty.
        /// </summary>
        private List<Address> m_Address = new List<Address>();

        public int Start
        {
            get { return m_iStart; }
        }

        public int End
        {
            get { return m_iEnd; }
        }

        public string sAddress
        {
            get { return m_sAddress; }
        }


        /// <summary>
        /// Scans from iStart itself, so the opening line is examined too. Returns the index of the
        /// "&lt;ownedContactLists&gt;" line, so the container's range ends on the line that opens
        /// the next section, not on a closing address tag.
        /// </summary>
        public int Load(int iStart, string[] lines)
        {
            m_iStart = iStart;

            for (int i = iStart; i < lines.GetLength(0); ++i)
            {
                string l = lines[i].Trim();

                //end where ownedContactLists are
                if (l.StartsWith("<ownedContactLists>"))
                {
                    m_iEnd = i;
                    return m_iEnd;
                }
                else if (l.StartsWith("<address>"))
                {
                    Address address = new Address();
                    // LoadAddress returns the child's closing-tag index; assigning it to i makes
                    // the loop's ++i resume on the line after that child.
                    i = address.LoadAddress(i, lines);
                    m_Address.Add(address);
                }
            }

            new Exception("Invalid Address found starting at line " + iStart.ToString() + ".");
            return -1;
        }

        /// <summary>
        /// Starts one line after the "&lt;address&gt;" line and returns the index of the first
        /// "&lt;/address&gt;" line. Throws when the end of the array is reached without one.
        /// </summary>
        public int LoadAddress(int iStart, string[] lines)
        {
            {
                m_iStart = iStart;
                for (int x = iStart + 1; x < lines.GetLength(0); ++x)
                {
                    string l = lines[x].Trim();

                    if (l.StartsWith("</address>"))
                    {
                        m_iEnd = x;
                        return m_iEnd;
                    }

                    else if (l.StartsWith("<name>"))
                    {
                        var split = new string[] { "<name>", "</name>" };

                        // For "<name>Home</name>" the split yields the single entry "Home";
                        // surrounding whitespace was already removed by Trim.
                        string[] sa = l.Split(split, StringSplitOptions.RemoveEmptyEntries);
                        if (sa.GetLength(0) != 1)
                        {
                            new Exception("Could not extract User's Name at line " + x.ToString() + ".");
                        }

                        m_sAddress = sa[0];
                    }

                }
                throw new Exception("Invalid Address found starting at line " + iStart.ToString() + "."); //in case of any error
            }
        }

        /// <summary>
        /// Reads the children of the passed address rather than this object's, adding one row per
        /// child, each starting with the value true.
        /// </summary>
        public void GetSelectedAddress(String sUser, SuperDataSet data, Address address)
        {
            foreach (Address h in address.m_Address)
            {
                data.DTAddress.AddDTAddressRow(true, sUser, h.m_sAddress);
            }
        }




        /// <summary>
        /// Output follows the order of dt's rows, not file order. A child is written once per
        /// matching row, so two rows naming the same address write it twice. Lines of the container
        /// outside its children are not written here.
        /// </summary>
        public void Save(string sUser, Address address, StreamWriter file, DataTable dt, string[] lines)
        {
            foreach(DataRow row in dt.Rows) //firstly it will check if it is matching with the certain user
            {
                if(row["User"].ToString() == sUser)
                {
                    foreach (Address h in m_Address) //Go with the rows for each user
                    {
                        if (row["Address"].ToString() == h.m_sAddress && (!(bool)row["Select"])) //further if they match and Select is false then write all the details in the transmitted file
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

    public class AppConfig : Galdevia.ProVision.Common.CommonData.BaseConfig
    {
        public const string SUPER_TOOL_NAME = "SIP User Profile Removal Tool";
        private const string SUPER_TOOL_HELP_MAIN_SECTION = "";
        private const string SUPER_TOOL_HELP_MAIN_TOPIC = "Main_Dialog.htm";
        private const string SUPER_TOOL_PROFILE_SELECT_TOPIC = "Profile_Selection_Dialog.htm";
        private const string SUPER_TOOL_HELP_FILE = "SuperTool.chm";

        public string HelpPath
        {
            // Combines the inherited pvBinPath with the help file name.
            get { return System.IO.Path.Combine(pvBinPath, SUPER_TOOL_HELP_FILE); }
        }

        public string ToolName
        {
            get { return SUPER_TOOL_NAME; }
        }

        public string HelpMainSection
        {
            get { return SUPER_TOOL_HELP_MAIN_SECTION; }
        }

        public string HelpMainTopic
        {
            get { return SUPER_TOOL_HELP_MAIN_TOPIC; }
        }

        public string HelpProfileSelectTopic
        {
            get { return SUPER_TOOL_PROFILE_SELECT_TOPIC; }
        }
    }
}
