/*
 * Builds a three-sheet spreadsheet report from a configuration CSV, an optional phone registration
 * text file and an optional key:value mapping file. DisplayData first runs ValidateFiles, which
 * loads the CSV text into ipoText; every section reader checks that text for its start and end
 * markers before opening the file, so validation must come first. Users, extensions and locations
 * are read from marked sections and joined on extension and location id to give each user a
 * location name. Kept users become rows of the user sheet, and users without an extension or name
 * become warnings on the event log sheet. Each phone's firmware version is compared with a
 * per-model minimum to fill the endpoint evaluation sheet. SettingData stores the user table and
 * row count in fields that ConfigureSpreadsheet reads later, so it must run before any
 * ConfigureSpreadsheet call.
 */
namespace Galdevia.ProVision.ReportHub
{
    using Galdevia.ProVision.ReportHub.Data;
    using Galdevia.ProVision.ReportHub.Model;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    public class IPOConfigAECPL : ReportRunner
    {
        #region Private Members

        /// <summary>
        /// The constructor fills these from the base class's CSV, text and mapping file fields; an
        /// empty phone or mapping path makes DisplayData skip that input.
        /// </summary>
        private string IpoConfigFilePath;
        private string PhoneFilePath;
        private string MappingFilePath;
        /// <summary>
        /// Whole text of the config CSV, set by ValidateFiles and searched by every section reader
        /// for its start and end markers before the file is opened.
        /// </summary>
        private string ipoText;

        /// <summary>
        /// Set by SettingData to the user table; ConfigureSpreadsheet reads its row count, so a
        /// call made before SettingData would find it unset.
        /// </summary>
        private DataTable m_reportTable;
        /// <summary>
        /// Data row count plus one, set by SettingData and used as the user sheet's row count.
        /// </summary>
        private int m_rowCount;
        private readonly string workSheetName = "UserAECPL";
        private readonly string workSheetName2 = "Event Logs";
        private readonly string workSheetName3 = "SIP Endpoint Evaluation";
        /// <summary>
        /// Top-left cell where the user rows are written.
        /// </summary>
        private readonly string sCell = "A2";
        /// <summary>
        /// Filled with 15 by SettingData through a ref parameter.
        /// </summary>
        private int iColumnCnt;

        // Constants for section delimiters and flags
        private const string USER_INFO_START = "User_Info_Start";
        private const string USER_INFO_END = "User_Info_End";
        private const string USERAECPL = "UserAECPL";

        // Version checking constants
        private readonly string modelTypeJ1 = "J1";
        private readonly string modelTypeB199 = "B199";
        private readonly string modelTypeK175B = "K175B";
        /// <summary>
        /// Minimum firmware for J1, B199 and K175B in that order, compared part by part through
        /// versionCompare in DisplayData.
        /// </summary>
        private readonly string version_4_0_0_0_0 = "4.0.0.0.0";
        private readonly string version_1_0_7_0_0 = "1.0.7.0.0";
        private readonly string version_3_0_0_0_0 = "3.0.0.0.0";

        private readonly Dictionary<int, int> columnSquence = new Dictionary<int, int>
        {
            { 0, 1 },
            { 4, 5 },
            { 6, 11 },
            { 12, 15 },
            { 16, 17 },
            { 18, 29 },
        };

        private readonly string sCell2 = "S2";

        private readonly string worksheetUser = "UserAECPL";

        /// <summary>
        /// SettingData moves a value to the mapped column when its current target column is a key
        /// here; with no entries, the value of each property lands in the column of the same index.
        /// </summary>
        private readonly Dictionary<int, int> userListColumnSquence = new Dictionary<int, int>
        {
        };


        private readonly Dictionary<int, int> userListColumnSquence2 = new Dictionary<int, int>
        {
            { 1, 4 },
            { 5, 6 },
            { 7, 8 },
            { 9, 4 },
            { 3, 7 },
            { 8, 7 },
            { 10, 4 },
            { 12, 6 },
            { 4, 10 },
            { 11, 4 },
            { 2, 12 },
            { 13, 10 },
            { 6, 10 }
        };

        #endregion Private Members

        public IPOConfigAECPL(DetailsData detailsData, Config config, ReportHubAdapter adapter) : base(detailsData, config, adapter)
        {
            // The base class supplies the three paths; the CSV path becomes the config file, the
            // text file the phone list and the mapping file the key:value table.
            IpoConfigFilePath = m_sCsvFile;
            MappingFilePath = m_sMappingFile;
            PhoneFilePath = m_sTextFile;
            // The config folder is the part of the CSV path before the last slash, so the path
            // must contain at least one slash.
            int index = this.m_sCsvFile.LastIndexOfAny(new char[] { '\\', '/' });
            this.m_sConfig = this.m_sCsvFile.Substring(0, index);
        }
        public override void RunReport()
        {
            StartReport();
        }
        /// <summary>
        /// The steps run in order: validation loads ipoText, the readers use it, the user rows fill
        /// the first sheet, then warnings and phone results fill the other two.
        /// </summary>
        public override void DisplayData(Reporter rep, BackgroundWorker worker)
        {
            ValidateFiles(IpoConfigFilePath, PhoneFilePath, MappingFilePath);

            ReadSystemDataFromCSV(IpoConfigFilePath);
            var userList = ReadUserDataFromCSV(IpoConfigFilePath);
            var extensionList_1 = ReadExtensionDataFromCSV(IpoConfigFilePath);
            // When the location markers are missing this returns one placeholder with id "0" and
            // an empty name, so the join below still runs.
            var locationList_1 = ReadLocationDataFromCSV(IpoConfigFilePath);
            // Returns an empty list when no phone file path was given, so the evaluation sheet
            // then has no rows.
            var phoneData_1 = ReadPhoneData(PhoneFilePath);
            var eventLogsList_1 = new List<string>();

            // Empty dictionary when no mapping file was given, in which case SettingMappingData
            // changes nothing.
            Dictionary<string, string> mappingData = ReadMappingData(MappingFilePath);
            List<AuraAthenaCsvReportData> data =new List<AuraAthenaCsvReportData>();
            var userList1 = new List<UserAECPL>();
            var eventLogsList = new List<string>();
            string phoneMajorVersion = "";
            string macAddress = "";

            // Inner join: a user whose extension has no extension row, or whose extension's
            // LocationId matches no location row, is left out. For example, user extension 201,
            // extension row 201 with LocationId 3 and location row 3 named "HQ" give a joined row
            // with LocationName "HQ".
            var data1 = from m1 in userList
                        join m2 in extensionList_1
                        on m1.Extension equals m2.Extension
                        join m3 in locationList_1
                        on m2.LocationId equals m3.LocationId
                        select new { m1.Extension, m1.FirstName, m1.Email, m3.LocationName };


            // Each user scans every joined row; if several rows share the extension, the last
            // one's location wins, and users with no match keep the empty Location from
            // CreateUserDataList.
            foreach (var data2 in userList)
            {
                foreach (var data3 in data1)
                {
                    if (data2.Extension == data3.Extension)
                    {
                        data2.Location = data3.LocationName;
                    }

                }

                // A user is kept only with a non-empty extension and a non-empty userID or
                // FirstName; every other user becomes one warning line instead.
                if (data2.Extension != "" && (data2.userID != "" || data2.FirstName != ""))
                {
                    userList1.Add(new UserAECPL
                    {
                        userID = data2.userID,
                        FirstName = data2.FirstName,
                        LastName = data2.LastName,
                        Email = data2.Email,
                        orgUnit = "",
                        Location = data2.Location,
                        Bundle = "",
                        ReportUserGrp = "",
                        AgentToDup = "",
                        AgentLoginID = "",
                        StationUIDToDup = "",
                        Extension = data2.Extension,
                        IsDIDReq = "false",
                        IsVoiceMailReq = "false",
                        IsCMSSuervisorReq = "false"
                    });
                }
                else
                {
                    // When userID is empty the warning shows first and last name, such as "Ann
                    // Lee"; otherwise it shows only the first name.
                    eventLogsList.Add("Extension value not found for user " + "\"" + (string.IsNullOrEmpty(data2.userID) ? data2.FirstName + " " + data2.LastName : data2.FirstName) + "\"");
                }
            }



            var worksheets = GetWorkSheets();
            // The base class supplies the sheet list, and its count sets how many sheets the
            // report holds.
            m_report.SetWorkSheets(worksheets.Count);

            // One column per public property of UserAECPL, so the property order decides the order
            // of values handed to SettingData.
            DataTable dt = ToUserDataTable(userList1);

            if (dt != null)
            {
       
                string[,] saRet = null;

                // Setting Data
                SettingData(ref iColumnCnt, ref saRet, dt);
                // Must follow SettingData, which allocates saRet; the mapping values overwrite
                // whatever SettingData put in those fixed columns.
                SettingMappingData(ref saRet, dt, mappingData);

                //Filling into ReportBuilder in memory
                var iSel = 0;
                m_report.OpenWorksheet(iSel, workSheetName);

                // Populate Spreadsheet.
                m_report.PopulateSpreadsheet(workSheetName, sCell, iColumnCnt, m_rowCount, saRet);

                //Configuring the Spreadsheet
                ConfigureSpreadsheet(iColumnCnt);
            }
            if(eventLogsList!=null)
            {
                // Each warning becomes one row: column 0 holds "Warning!" and column 1 the
                // message.
                string[,] saRet2 = new string[eventLogsList.Count(), 2];

                for (int i = 0; i < eventLogsList.Count(); i++)
                {
                    saRet2[i, 0] = "Warning!";
                    saRet2[i, 1] = eventLogsList[i];
                }


                var iSel2 = 0;
                m_report.OpenWorksheet(iSel2, workSheetName2);
               
                m_report.PopulateSpreadsheet(workSheetName2, "A2", 2, eventLogsList.Count(), saRet2);
            }
       

            foreach (var phoneData1 in phoneData_1)
            {
                // Split on spaces, the version is the fifth part and the MAC the sixth, so at
                // least six parts are needed. For example "p0 p1 p2 p3 4.1.0.0.12 aa11bb22cc33"
                // gives version 4.1.0.0.12 and MAC AA11BB22CC33; lines with fewer parts or an
                // empty fifth part add no entry.
                string[] phoneSWVersion = phoneData1.swVersion.Split(' ');
                if (phoneSWVersion.Count() > 5 && !string.IsNullOrEmpty(phoneSWVersion[4]))
                {
                    phoneMajorVersion = phoneSWVersion[4];
                    macAddress = string.IsNullOrEmpty(phoneSWVersion[5]) ? "" : phoneSWVersion[5].ToUpper();
                    
                    // Type matching is by substring, so any type containing "J1" is checked
                    // against 4.0.0.0.0. A J1 phone at 4.1.0.0.0 compares as 1 and is supported;
                    // at 3.9.0.0.0 it compares as -1 and falls to the upgrade branch. A type
                    // containing none of the three model names gets no line.
                    if ((phoneData1.PhoneType.Contains(modelTypeJ1) && versionCompare(phoneMajorVersion, version_4_0_0_0_0) >= 0) ||
                        (phoneData1.PhoneType.Contains(modelTypeB199) && versionCompare(phoneMajorVersion, version_1_0_7_0_0) >= 0) ||
                        (phoneData1.PhoneType.Contains(modelTypeK175B) && versionCompare(phoneMajorVersion, version_3_0_0_0_0) >= 0))
                    {

                        eventLogsList_1.Add("Extension " + phoneData1.Extension + " is type " + phoneData1.PhoneType + " version " +
                            phoneMajorVersion + " with MAC " + macAddress + " - Supported by the AutoConfiguration service.");
                    }
                    else if ((phoneData1.PhoneType.Contains(modelTypeJ1) && versionCompare(phoneMajorVersion, version_4_0_0_0_0) < 0) ||
                        (phoneData1.PhoneType.Contains(modelTypeB199) && versionCompare(phoneMajorVersion, version_1_0_7_0_0) < 0) ||
                        (phoneData1.PhoneType.Contains(modelTypeK175B) && versionCompare(phoneMajorVersion, version_3_0_0_0_0) < 0))
                    {
                        eventLogsList_1.Add("Extension " + phoneData1.Extension + " is type " + phoneData1.PhoneType + " version " +
                            phoneMajorVersion + " with MAC " + macAddress + " - Upgrade required to be supported by the AutoConfiguration service.");
                    }
                }
            }
            if(eventLogsList_1 !=null)
            {
                // Only column 0 of each row is filled with the message; column 1 stays null.
                string[,] saRet2 = new string[eventLogsList_1.Count(), 2];

                for (int i = 0; i < eventLogsList_1.Count(); i++)
                {
                    saRet2[i, 0] = eventLogsList_1[i];
                }


                var iSel2 = 0;
                m_report.OpenWorksheet(iSel2, workSheetName3);

                m_report.PopulateSpreadsheet(workSheetName3, "A2", 2, eventLogsList_1.Count(), saRet2);

                // ConfigureSpreadsheet sizes by m_reportTable's row count, which still holds the
                // user table set by SettingData, not the number of evaluation rows.
                ConfigureSpreadsheet(1);
            }                              
        }

        /// <summary>
        /// Reads the User_Info section into a list created through reflection. Any failure,
        /// including missing markers, a file ending right after the start marker or a short data
        /// row, is caught and rethrown as the generic 'System_Info' message.
        /// </summary>
        public IList ReadSystemDataFromCSV(string fileName)
        {
            try
            {
                if (!ipoText.Contains(USER_INFO_START) || !ipoText.Contains(USER_INFO_END))
                {
                    throw new Exception();
                }
                else
                {
                    using (StreamReader reader = new StreamReader(fileName))
                    {
                        string line;
                        // Read lines until the flag is found
                        while ((line = reader.ReadLine()) != null)
                        {
                            if (line.StartsWith(USER_INFO_START))
                            {
                                break;
                            }
                        }
                        if (line == null)
                        {
                            throw new Exception();
                        }
                        // The element type is found by name among the model's types. The first
                        // type named UserAECPL is used, and the returned list is typed to it.
                        Type DataType = typeof(UserAECPL).Assembly.GetTypes()
                                       .Where(e => e.Name == USERAECPL)
                                       .Select(e => e)
                                       .FirstOrDefault();
                        // Builds a List of the found type; if no type had that name, DataType is
                        // null, MakeGenericType throws and the catch below turns it into the
                        // generic message.
                        IList DataList = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(DataType));

                        // Read data rows until the "Data End" flag or end of file
                        line = reader.ReadLine();
                        // The first line after the start marker is read and skipped, as a header,
                        // unless it is already the end marker; data rows follow until the end
                        // marker or end of file.
                        if (!line.StartsWith(USER_INFO_END))
                        {
                            while ((line = reader.ReadLine()) != null)
                            {
                                if (line.StartsWith(USER_INFO_END))
                                {
                                    break;
                                }
                                string[] values = line.Split(',');
                                CreateUserDataList(values, DataList);
                            }
                        }
                        return DataList;
                    }
                }
            }
            catch
            {
                throw new Exception("Missing 'System_Info' Data in File! Please select a valid CSV file...");
            }
        }

        public void CreateUserDataList(string[] values, IList DataList)
        {
            DataList.Add(new UserAECPL
            {
                userID = values[26].Contains("@") ? values[26].Substring(0, values[26].IndexOf("@")) : values[26],
                FirstName = values[3].Contains(" ") ? values[3].Substring(0, values[3].IndexOf(" ")) : values[3],
                LastName = values[3].Contains(" ") ? values[3].Substring(values[3].IndexOf(" ") + 1) : values[3],
                Email = values[26],
                orgUnit = "",
                Location = "",
                Bundle = "",
                ReportUserGrp = "",
                AgentToDup = "",
                AgentLoginID = "",
                StationUIDToDup = "",
                Extension = values[4],
                IsDIDReq = "false",
                IsVoiceMailReq = "false",
                IsCMSSuervisorReq = "false"
            });
        }

        /// <summary>
        /// Same section scan as ReadSystemDataFromCSV but into a typed list; any failure becomes
        /// the 'User_Info' message, and the header line after the start marker is skipped in the
        /// same way.
        /// </summary>
        public List<UserAECPL> ReadUserDataFromCSV(string fileName)
        {
            try
            {
                if (!ipoText.Contains(USER_INFO_START) || !ipoText.Contains(USER_INFO_END))
                {
                    throw new Exception();
                }
                else
                {
                    using (StreamReader reader = new StreamReader(fileName))
                    {
                        string line;
                        // Read lines until the flag is found
                        while ((line = reader.ReadLine()) != null)
                        {
                            if (line.StartsWith(USER_INFO_START))
                            {
                                break;
                            }
                        }
                        if (line == null)
                        {
                            throw new Exception();
                        }

                        List<UserAECPL> userList = new List<UserAECPL>();
                        // Read data rows until the "Data End" flag or end of file
                        line = reader.ReadLine();
                        if (!line.StartsWith(USER_INFO_END))
                        {
                            while ((line = reader.ReadLine()) != null)
                            {
                                if (line.StartsWith(USER_INFO_END))
                                {
                                    break;
                                }
                                string[] values = line.Split(',');
                                CreateUserDataList(values, userList);
                            }
                        }
                        return userList;
                    }
                }
            }
            catch
            {
                throw new Exception("Missing 'User_Info' Data in File! Please select a valid CSV file...");
            }
        }

        /// <summary>
        /// Each data row after the header gives the extension from field 1 and the location id from
        /// field 61, so rows need at least 62 comma-separated fields; any failure becomes the
        /// 'Extension_Info' message.
        /// </summary>
        public List<ExtensionAECPL> ReadExtensionDataFromCSV(string fileName)
        {
            try
            {
                if (!ipoText.Contains("Extension_Info_Start") || !ipoText.Contains("Extension_Info_End"))
                {
                    throw new Exception();
                }
                else
                {
                    using (StreamReader reader = new StreamReader(fileName))
                    {
                        string line;
                        // Read lines until the flag is found
                        while ((line = reader.ReadLine()) != null)
                        {
                            if (line.StartsWith("Extension_Info_Start"))
                            {
                                break;
                            }
                        }
                        if (line == null)
                        {
                            throw new Exception();
                        }
                        List<ExtensionAECPL> extensionList = new List<ExtensionAECPL>();

                        // Read data rows until the "Data End" flag or end of file
                        line = reader.ReadLine();

                        if (!line.StartsWith("Extension_Info_End"))
                        {
                            while ((line = reader.ReadLine()) != null)
                            {
                                if (line.StartsWith("Extension_Info_End"))
                                {
                                    break;
                                }
                                string[] values = line.Split(',');
                                extensionList.Add(new ExtensionAECPL
                                {
                                    Extension = values[1],
                                    LocationId = values[61]

                                });
                            }
                        }
                        return extensionList;
                    }
                }
            }
            catch
            {
                throw new Exception("Missing 'Extension_Info' Data in File! Please select a valid CSV file...");
            }
        }

        /// <summary>
        /// Unlike the other section readers, missing location markers are not an error: one
        /// placeholder with id "0" and an empty name is returned. Otherwise rows after the header
        /// give the name from field 1 and the id from field 2.
        /// </summary>
        public List<LocationAECPL> ReadLocationDataFromCSV(string fileName)
        {
            try
            {
                if (!ipoText.Contains("Location_Info_Start") || !ipoText.Contains("Location_Info_End"))
                {
                    return (new List<LocationAECPL> {
                        new LocationAECPL
                        {
                            LocationName = "",
                            LocationId = "0"
                        }
                    });
                }
                else
                {
                    using (StreamReader reader = new StreamReader(fileName))
                    {
                        string line;
                        // Read lines until the flag is found
                        while ((line = reader.ReadLine()) != null)
                        {
                            if (line.StartsWith("Location_Info_Start"))
                            {
                                break;
                            }
                        }
                        if (line == null)
                        {
                            throw new Exception();
                        }
                      
                        List<LocationAECPL> locationList = new List<LocationAECPL>();

                        // Read data rows until the "Data End" flag or end of file
                        line = reader.ReadLine();

                        if (!line.StartsWith("Location_Info_End"))
                        {
                            while ((line = reader.ReadLine()) != null)
                            {
                                if (line.StartsWith("Location_Info_End"))
                                {
                                    break;
                                }
                                string[] values = line.Split(',');
                                locationList.Add(new LocationAECPL
                                {
                                    LocationName = values[1],
                                    LocationId = values[2]
                                });
                            }
                        }
                        return locationList;
                    }
                }
            }
            catch
            {
                throw new Exception("Missing 'Location_Info' Data in File! Please select a valid CSV file...");
            }
        }

        /// <summary>
        /// Skips the first line as a header, then takes extension, phone type and software version
        /// from fields 1, 3 and 9, so each row needs at least 10 fields. An empty path returns an
        /// empty list; any read or index error becomes the generic 'SIP Phone Registration'
        /// message.
        /// </summary>
        public List<PhoneDataAECPL> ReadPhoneData(string fileName)
        {
            try
            {
                List<PhoneDataAECPL> phoneList = new List<PhoneDataAECPL>();
                if (fileName != "")
                {
                    using (StreamReader reader = new StreamReader(fileName))
                    {
                        string line;
                        line = reader.ReadLine();     // skip first line
                        while ((line = reader.ReadLine()) != null)
                        {
                            string[] values = line.Split(',');

                            phoneList.Add(new PhoneDataAECPL
                            {
                                Extension = values[1],
                                PhoneType = values[3],
                                swVersion = values[9]                                
                            });                           
                        }
                    }
                }
                return phoneList;
            }
            catch
            {
                throw new Exception("Please select a valid 'SIP Phone Registration' Text file...");
            }
        }

        /// <summary>
        /// Lines starting with "#" and empty lines are skipped; every other line is split on ':'
        /// into key and value, both trimmed, and a repeated key keeps its last value. ValidateFiles
        /// has already required exactly two parts per such line, so parts[1] exists.
        /// </summary>
        public Dictionary<string, string> ReadMappingData(string mappingFile)
        {
            Dictionary<string, string> mappingData = new Dictionary<string, string>();

            if (mappingFile != "")
            {
                using (StreamReader reader = new StreamReader(mappingFile))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (!line.StartsWith("#") && !string.IsNullOrEmpty(line))
                        {
                            string[] parts = line.Split(':');
                            mappingData[parts[0].Trim()] = parts[1].Trim();
                        }
                    }
                }
            }
            return mappingData;
        }

        /// <summary>
        /// Row count for autofit is the user table's data rows plus one; lastColumnLetter is passed
        /// as null and the column count comes from the caller.
        /// </summary>
        public void ConfigureSpreadsheet(int iColumnCnt)
        {
            var rowCountAutoFit = 0;
            string lastColumnLetter = null;
            rowCountAutoFit += m_reportTable.Rows.Count + 1;

            m_report.AutoFitColWidth(rowCountAutoFit, iColumnCnt, lastColumnLetter, 0);
     
        }

        /// <summary>
        /// Uses fullName unless it is empty, then splits at the first space. For example "Ann Lee
        /// Smith" gives "Ann" for the first name and "Lee Smith" otherwise; a name with no space is
        /// returned whole for both.
        /// </summary>
        public string GetName(AuraAthenaUser user, bool firstName)
        {
            string name = user.fullName.Length > 0 ? user.fullName : user.name;
            string retname = "";

            if (name.Contains(" "))
            {
                int firstNameIndex = name.IndexOf(" ");
                if (firstName)
                {
                    retname = name.Substring(0, firstNameIndex);
                }
                else
                {
                    retname = name.Substring(firstNameIndex + 1);
                }
            } else
            {
				retname = name;
			}

            return retname;
        }

        /// <summary>
        /// Returns the first space-separated word, such as "J179" from "J179 IP Phone"; a single
        /// word or null comes back unchanged.
        /// </summary>
        public string GetPhoneModel(string phoneType)
        {
            if (phoneType != null)
            {
                string[] strVersion = phoneType.Split(' ');
                if (strVersion.Length > 1)
                {
                    return strVersion[0];
                }
            }
            
            return phoneType;
        }

        public string GetLogin(UserAECPL user)
        {
			string login = "";

            if (user.Email.Contains("@"))
            {
				int atIndex = user.Email.IndexOf('@');
				login = user.Email.Substring(0, atIndex);
			} else if (user.userID.Length > 0)
            {
                login = user.userID.Replace(" ", "_");
            } else
            {
                login = user.userID;
            }

            return login;
        }

		public string GetEmailAddr(AuraAthenaUser user, string SysName)
		{
			string email = "";

			if (user.voiceMailEmail.Contains("@"))
			{
                email = user.voiceMailEmail;
			}
			else if (user.name.Length > 0)
			{
                email = $"{user.name.Replace(" ", "_")}@{SysName}.example";
			}
			else if (user.extension.Length > 0)
			{
                email = $"{user.extension}@{SysName}";
			}

			return email;
		}

        public string GetEmailWithMappingData(string email, Dictionary<string, string> mappingData)
        {
            string mEmail = email;

            // append domain in mapping table to email address
            if (mappingData.ContainsKey("Email Domain") && !string.IsNullOrEmpty(mappingData["Email Domain"]))
            {
                string domain = mappingData["Email Domain"].Replace("@", "");
                if (mEmail.Contains("@"))
                {
                    string emailPreStr = mEmail.Split('@')[0];
                    mEmail = $"{emailPreStr}@{domain}";
                }
            }

            return mEmail;
        }


        //Convert any list data to datatable
        public DataTable ToUserDataTable<AuraAthenaUserReportData>(List<AuraAthenaUserReportData> items)
        {
            var tb = new DataTable(typeof(AuraAthenaUserReportData).Name);
            PropertyInfo[] props = typeof(AuraAthenaUserReportData).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var prop in props)
            {                
                tb.Columns.Add(prop.Name);
            }

            foreach (var item in items)
            {
                var values = new object[props.Length];
                for (var i = 0; i < props.Length; i++)
                {                    
                    values[i] = props[i].GetValue(item, null);
                }

                tb.Rows.Add(values);
            }

            return tb;
        }

        /// <summary>
        /// Loads the config CSV into ipoText and checks the other two files. DivideByZeroException
        /// is thrown internally only to pick the "missing data" or "invalid format" message;
        /// IOException and its subclasses map to the in-use message, and anything else to the
        /// invalid type message.
        /// </summary>
        public void ValidateFiles(string ipoConfigFilePath, string phoneFilePath, string mappingFilePath)
        {           
            try
            {                
                ipoText = File.ReadAllText(ipoConfigFilePath);
                // The file is read before its extension is checked, so an empty or unreadable file
                // reports that problem even when the extension is also wrong.
                if (ipoText.Length == 0)
                {
                    throw new DivideByZeroException();
                }
                // The extension comparison is exact and case-sensitive, so ".CSV" is rejected.
                if (Path.GetExtension(ipoConfigFilePath) != ".csv")
                {
                    throw new Exception();
                }
            }
            catch(IOException)
            {
                throw new Exception($"Cannot access the file \"{ipoConfigFilePath}\" because it is being used by another process.");
            }
            catch (DivideByZeroException)
            {
                throw new Exception("Missing Data in File! Please select a valid Ipo Config Csv file..");
            }
            catch
            {
                throw new Exception("Invalid File type! Please select a valid CSV file.");
            }
            // An empty phone path skips this check; otherwise the file must be non-empty and end
            // in exactly ".txt".
            if (phoneFilePath != "")
            {
                try
                {
                    string phoneText = File.ReadAllText(phoneFilePath);
                    if (phoneText.Length == 0)
                    {
                        throw new DivideByZeroException();
                    }
                    if (Path.GetExtension(phoneFilePath) != ".txt")
                    {
                        throw new Exception();
                    }
                }
                catch (IOException)
                {
                    throw new Exception($"Cannot access the file \"{phoneFilePath}\" because it is being used by another process.");
                }
                catch (DivideByZeroException)
                {
                    throw new Exception("Missing Data in File! Please select a valid Sip Phone Registration file..");
                }
                catch
                {
                    throw new Exception("Invalid File type! Please select a valid text file.");
                }
            }
            if (mappingFilePath != "")
            {
                try
                {
                    string mappingText = File.ReadAllText(mappingFilePath);
                    if (mappingText.Length == 0)
                    {
                        throw new DivideByZeroException();
                    }
                    // Every line that is not a comment and not empty must split into exactly two
                    // parts on ':', so a value containing a colon fails validation. This content
                    // check runs before the extension check.
                    using (StreamReader reader = new StreamReader(mappingFilePath))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            if (!line.StartsWith("#") &&  !string.IsNullOrEmpty(line))
                            {
                                string[] parts = line.Split(':');
                                if (parts.Count() != 2)
                                {
                                    throw new DivideByZeroException();
                                }
                            }

                        }
                    }
                    if (Path.GetExtension(mappingFilePath) != ".txt")
                    {
                        throw new Exception();
                    }
                }
                catch (IOException)
                {
                    throw new Exception($"Cannot access the file \"{mappingFilePath}\" because it is being used by another process.");
                }
                catch (DivideByZeroException)
                {
                    throw new Exception($"Invalid Mapping File! The file should follow the formatting \"key:value\" and cannot be empty.");
                }
                catch
                {
                    throw new Exception("Invalid Mapping File type! Please select a valid text file.");
                }
            }
        }

        /// <summary>
        /// Copies the DataTable into a row by column string array of fixed width 15 with one row
        /// more than the table; that last row stays null. Each value goes to the current column,
        /// remapped through userListColumnSquence when that column is a key. For example, with an
        /// entry 1 to 4, item 0 goes to column 0, item 1 to column 4 and item 2 to column 5.
        /// Reaching column 15 stops the row, so extra properties are dropped.
        /// </summary>
        public void SettingData(ref int iColumnCnt, ref string[,] saRet, DataTable dt)
        {
            var columnSquence = userListColumnSquence;

            iColumnCnt = 15;

            var items = 0;

            m_reportTable = dt;

            m_rowCount = 0;
            m_rowCount += m_reportTable.Rows.Count + 1;

            int row = 0;
            int col = 0;
            int dtcol = 0;
            int newCol;

            //Setting up the data into an Array
            saRet = new string[m_rowCount, iColumnCnt];

            if (m_reportTable.Rows.Count > 0)
            {
                dtcol = m_reportTable.Columns.Count;
                foreach (DataRow Item in m_reportTable.Rows)
                {
                    col = 0;
                    items = 0;
                    while (items < dtcol)
                    {
                        // The lookup is applied once per step, so a mapped target is not itself
                        // remapped.
                        col = columnSquence.TryGetValue(col, out newCol) ? newCol : col;
                        if (col == iColumnCnt)
                        {
                            break;
                        }
                        saRet[row, col] = Item[items].ToString();
                        col++;
                        items++;
                    }
                    row++;
                }
            }
        }

        /// <summary>
        /// Writes mapping values into fixed columns 4, 6 to 10 and 12 to 14 of every data row,
        /// replacing what SettingData placed there; columns 5 and 11 are never touched, and a key
        /// absent from the mapping leaves its column as SettingData filled it.
        /// </summary>
        public void SettingMappingData(ref string[,] saRet, DataTable dt, Dictionary<string, string> mappingData)
        {
            var dataRowCnt = dt.Rows.Count;

            for (int row = 0; row < dataRowCnt; row++)
            {
                if (mappingData.ContainsKey("Org Unit"))
                {
                    saRet[row, 4] = mappingData["Org Unit"];
                }

                if (mappingData.ContainsKey("Bundle"))
                {
                    saRet[row, 6] = mappingData["Bundle"];
                }

                if (mappingData.ContainsKey("Report User Group"))
                {
                    saRet[row, 7] = mappingData["Report User Group"];
                }

                if (mappingData.ContainsKey("Agent To Dup"))
                {
                    saRet[row, 8] = mappingData["Agent To Dup"];
                }

                if (mappingData.ContainsKey("Agent Login-ID"))
                {
                    saRet[row, 9] = mappingData["Agent Login-ID"];
                }

                if (mappingData.ContainsKey("Station User ID To Dup"))
                {
                    saRet[row, 10] = mappingData["Station User ID To Dup"];
                }

                if (mappingData.ContainsKey("Is DID required"))
                {
                    saRet[row, 12] = mappingData["Is DID required"];
                }

                if (mappingData.ContainsKey("Is Voice Mail required"))
                {
                    saRet[row, 13] = mappingData["Is Voice Mail required"];
                }

                if (mappingData.ContainsKey("Is CMS Supervisor required"))
                {
                    saRet[row, 14] = mappingData["Is CMS Supervisor required"];
                }
            }
        }

        /// <summary>
        /// Compares dotted versions part by part as whole numbers, returning 1, -1 or 0. Missing
        /// parts count as 0, so "4.1" against "4.0.0.0.0" compares 4 with 4 and then 1 with 0,
        /// returning 1. Parts compare numerically, so "3.10" is greater than "3.9".
        /// </summary>
        public int versionCompare(string swVersion, string inputVersion)
        {
            int num=0, num1=0, J = 0, L = 0;

            for (; J < swVersion.Length || L < inputVersion.Length ;)
            {
                    while (J < swVersion.Length && swVersion[J] != '.')
                    {
                        num = num * 10 + (swVersion[J] - '0');
                        J++;
                    }

                while (L < inputVersion.Length && inputVersion[L] != '.')
                {
                    num1 = num1 * 10 + (inputVersion[L] - '0');
                    L++;
                }
                    if (num > num1)
                        return 1;
                    if (num1 > num)
                        return -1;

                // Resets both part values and steps past the dots; an index may pass the string's
                // end, which the loop and inner conditions allow for by treating the remaining
                // parts as 0.
                num = num1 = 0;
                J++;
                L++;
            }
            return 0;
        }
    }
}
