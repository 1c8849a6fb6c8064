using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.AACCMT.Data;
using System.Text.RegularExpressions;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using System.Data.SqlClient;
using Excel = Microsoft.Office.Interop.Excel;

namespace Galdevia.ProVision.AACCMT.UI
{
    /// <summary>
    /// Appends agent station rows below the last used row of the named worksheet in an existing
    /// workbook, then saves that workbook in place.
    /// </summary>
    class ExcelSIPConfig : NewBaseExcelReport
    {
        /// <summary>
        /// Worksheet column numbers (1-based) for the per-agent values taken from each station.
        /// </summary>
        protected enum sipPvnColumn : int
        {
            FirstName = 3,
            LastName = 4,
            LoginID = 6,
            PersonalDN = 11,
            // 1234, personal DN
        	VoiceURI = 13
            // 1234@$general sipDomain

        }

        /// <summary>
        /// Worksheet column numbers for the fixed default settings. Declaration order matters:
        /// PopulateData pairs these members by position with sipColDfltValue, so adding or
        /// reordering a member means the same change there.
        /// </summary>
        protected enum sipDftColumn : int
        {
            UserCapability = 5, // A Normal Agent
            Language = 7, // English
            CallPresentation = 14, // Call Centre Administrator
            MultiplicityPresentation = 15, // Off
            Threshold = 16, // Agent Template
            PrimarySupID = 19, // Default Supervisor 0
            _CT = 23, // CT 1 Yes
            _SK = 24 // 1
        }

        /// <summary>
        /// Must hold exactly one value per sipDftColumn member, in the same order; a missing entry
        /// throws IndexOutOfRangeException while the row is being written.
        /// </summary>
        protected string[] sipColDfltValue = new string[]
        {
            "A", "English", "Call_Centre_Administrator", "MPC_Off ","Agent_Template", "Default Supervisor(0)",
            "Yes", "1" 
        };

        protected string m_sipDomainName;
        protected int m_sipLoginID;

        protected DataTable m_dTable;
        private AACCDataSet mData;
        private const string DOMAIN_SYMBOL = "@";
        /// <summary>
        /// Accepts exactly two alphanumeric words separated by a comma, a comma and a space, or a
        /// single space, e.g. "Smith, John", "Smith,John" or "John Smith". Any other form goes
        /// unsplit into the last name.
        /// </summary>
        private const string NAME_REGEX = "^([A-Za-z0-9]+)(\\,|\\,\\s|\\s)([A-Za-z0-9]+)$";
        private const string USERS_USERCAPABILITY = "A";
        private const string USERS_LANGUAGE = "English";
        private const string USERS_CALLPRESENTATION = "Call_Centre_Administrator";
        private const string USERS_MultiplicityPresentation = "MPC_Off ";
        private const string USERS_THRESHOLD = "Agent_Template";
        private const string USERS_PRIMARYSUPID = "Default Supervisor(0)";
        private const string USERS_CT = "Yes";
        private const string USERS_SK = "1";
        private const string DUP_WARNING_MESSAGE = "Possible duplicate agent station discovered:\n Station {0} added in row #{1} also found in row #{2}";

        //constructor, all params have 3 purposes: the AACC MT, server, sip data set:
        // contains data for all agents with their respective data. takes in the config file for the designated workbook.
        public ExcelSIPConfig(String reportName, AACCDataSet mData, String SIPDomain, String worksheetName)
            : base(reportName,worksheetName)
        {
            this.m_dTable = mData.Station;
            this.m_sipDomainName = SIPDomain;
            this.mData = mData;
        }
         
        /// <summary>
        /// Rows are written from lastRow + 1, so e.g. with content ending on row 10 the first agent
        /// lands on row 11. Only stations whose model is "Load_Me" produce a row.
        /// </summary>
        protected override bool PopulateData()
        {
            int lastRow = GetLastUsedRow();
            int j = lastRow + 1;

            String sipLoginInput = mData.SIPloginID;
            // A numeric SIPloginID starts an auto-increment sequence; anything else disables it.
            bool autoIncrement = ParseLoginID(sipLoginInput);

            // iterate through all agent stations
            foreach (DataRow dr in this.m_dTable.Rows)
            {
                String ext = mData.getExtFromStation(dr); // 1234
                string model = mData.getModelFromstation(dr);
                string name = mData.getNameFromstation(dr);

                // Equals is called on model, so a null model throws here.
                if (model.Equals("Load_Me"))
                {
                    string firstName; string lastName;
                    firstNamelastName(name, mData.SIPnameArrange, out firstName, out lastName);

                    // When neither auto-increment nor SIPappendExt applies, the login ID cell is
                    // written empty.
                    string loginID = "";
                    if (autoIncrement)
                    {
                        loginID = incrementID();
                    }
                    else if (mData.SIPappendExt)
                    {
                        loginID = ext;
                    }

                    WriteCell(j, (int)sipPvnColumn.FirstName, firstName);
                    WriteCell(j, (int)sipPvnColumn.LastName, lastName);
                    WriteCell(j, (int)sipPvnColumn.LoginID, loginID);
                    WriteCell(j, (int)sipPvnColumn.PersonalDN, ext);
                    WriteCell(j, (int)sipPvnColumn.VoiceURI, ext + DOMAIN_SYMBOL + m_sipDomainName);

                    int i = 0;
                    // i walks sipColDfltValue in step with the enum's declared order.
                    foreach (int colIndex in Enum.GetValues(typeof(sipDftColumn)))
                    {
                        WriteCell(j, colIndex, sipColDfltValue[i]);
                        i++;
                    }

                    // Only rows up to the original lastRow are scanned, so duplicates among agents
                    // added in this same run are not detected.
                    if (lastRow > 2)
                    {
                        checkForDups(ext, j, lastRow);
                    }

                    mData.DoLog("Info", "Agent " + ext + " added to workbook");
                    j++;
                } // with model = agent 
            } // end iterating through all stations

            // Saves into the opened workbook itself; Populate later marks it Saved and closes it.
            m_objBook.Save();
            this.Exit("");
            return true;
        }

        // firstNamefirst == true : first name followed by last name
        // firstNamefirst == false: last name followed by first name
        //splits String fullname into two String values containing the first name and last name. checks if names are valid first
        private void firstNamelastName(string fullName, bool firstNamefirst, out string firstName, out string lastName)
        {
            firstName = null;
            lastName = null;
            Regex nameRegex = new Regex(NAME_REGEX);

            // Failed (just copy whole name to lastName)
            if (!nameRegex.Match(fullName).Success)
            {
                firstName = "";
                lastName = fullName;
                return;
            }

            // Trim with max length
            if (fullName.Contains(", "))
            {
                if (fullName.Length > 44)
                {
                    fullName = fullName.Remove(44);
                }
            }
            // Handle "," replacement
            else if (fullName.Contains(","))
            {
                fullName = fullName.Replace(",", " ");
            }

            // A matched name is two space-separated words, the first one ending in the comma of ", "
            // when it had one: First() is the first word without that comma, Last() the second.
            String[] names = fullName.Split(' ');
            String last = names.First().Trim().TrimEnd(','); ;
            String first = names.Last().Trim();

            // The first word goes to firstName when firstNamefirst is true, otherwise to lastName.
            if (firstNamefirst)
            {
                firstName = last;
                lastName = first;
            }
            else
            {
                firstName = first;
                lastName = last;
            }
        }

        //parses string input for agent's loginID and sets it as the desired input
        private bool ParseLoginID(string LoginID)
        {
            int num;
            if (int.TryParse(LoginID, out num))
            {
                this.m_sipLoginID = num;
                return true;
            }
            else
            {
                return false;
            }
        }

        //returns agent's login ID. not a void function sicne the loginID needs to know its value in function populateData as well.
        //this string is a COPY, thus updating the login ID sets the class's variable as well.
        private string incrementID()
        {
            string IDreturn = this.m_sipLoginID.ToString();
            this.m_sipLoginID++;
            return IDreturn;
        }

        //checks for duplicate entries in sip tool.
        private void checkForDups(string dn, int currentRow, int countdownRow)
        {
            for ( ; countdownRow > 1; countdownRow--)
            {
                if (dn.Equals(GetCellValue(countdownRow, (int)sipPvnColumn.PersonalDN)))
                {
                    string logMsg = string.Format(DUP_WARNING_MESSAGE,dn, currentRow, countdownRow);
                    mData.DoLog("Warning", logMsg);
                    FillCellYellow(countdownRow, (int)sipPvnColumn.PersonalDN);
                }
            }
        }
    }
}
