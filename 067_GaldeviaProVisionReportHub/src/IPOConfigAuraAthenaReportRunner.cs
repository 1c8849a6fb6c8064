/*
 * Builds a user-provisioning report from three inputs: an IPO config CSV split into sections that
 * begin and end with marker lines, an optional SIP phone registration text file, and an optional
 * key:value mapping file. DisplayData first runs ValidateFiles, which caches the config text in
 * ipoText. The section readers check that cached text for their markers before scanning the file
 * again line by line. The parsed users are then joined with extensions, locations and phones. The
 * results fill three worksheets (user rows, warnings, phone support status) and an import CSV that
 * is written beside the config file. Failures in reading or validation are rethrown as plain
 * Exceptions carrying a user-facing message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Galdevia.ProVision.ReportHub.Data;
using Galdevia.ProVision.ReportHub.Model;
using PVNValidation;

namespace Galdevia.ProVision.ReportHub
{
    public class IPOConfigAuraAthenaReportRunner : ReportRunner
    {
        private string IpoConfigFilePath;
        private string PhoneFilePath;
        private string MappingFilePath;
        /// <summary>
        /// Set only by ValidateFiles. Each section reader calls Contains on it first, so a reader
        /// called before ValidateFiles throws a NullReferenceException, and its catch turns that
        /// into its "Missing ... Data" message.
        /// </summary>
        private string ipoText;
        private String workSheetName = "Sheet1";
        private String workSheetName2 = "Event Logs";
        private String workSheetName3 = "SIP Endpoint Evaluation";
        /// <summary>
        /// Top-left cell where the Sheet1 block from SettingData is written.
        /// </summary>
        private String sCell = "A7";
        /// <summary>
        /// Assigned in SettingData and read again by ConfigureSpreadsheet, so ConfigureSpreadsheet
        /// must not run before SettingData.
        /// </summary>
        private DataTable m_reportTable;
        /// <summary>
        /// Number of rows in the Sheet1 block, set by SettingData to the table's row count plus
        /// one. That extra row stays empty.
        /// </summary>
        private int m_rowCount;
        /// <summary>
        /// Filled through the ref parameter of SettingData. Its value is at least 30, or the
        /// table's column count if that is larger.
        /// </summary>
        private int iColumnCnt;
      
        /// <summary>
        /// These are matched as substrings of the phone type with Contains, so any type containing
        /// "J1" counts as that model.
        /// </summary>
        private string modelTypeJ1 = "J1";
        private string modelTypeB199 = "B199";
        private string modelTypeK175B = "K175B";
        /// <summary>
        /// Minimum firmware for each model above, compared with versionCompare. A version equal to
        /// the minimum counts as supported.
        /// </summary>
        private string version_4_0_0_0_0 = "4.0.0.0.0";
        private string version_1_0_7_0_0 = "1.0.7.0.0";
        private string version_3_0_0_0_0 = "3.0.0.0.0";
        
        /// <summary>
        /// Remaps destination columns in SettingData: when the next output column is a key, writing
        /// jumps to its value. Source columns therefore land in output columns 1, 2, 3, 5, 11, 15,
        /// 17 and 29. The skipped columns 0, 4, 6 and 7 are later filled from the mapping file by
        /// SettingMappingData.
        /// </summary>
        Dictionary<int, int> columnSquence = new Dictionary<int, int>()
        {
            { 0, 1 },
            { 4, 5 },
            { 6, 11 },
            { 12, 15 },
            { 16, 17 },
            { 18, 29 }
        };
        
        /// <summary>
        /// Takes the three input paths from the base-class fields m_sCsvFile, m_sTextFile and
        /// m_sMappingFile. It replaces m_sConfig with the folder of the config CSV.
        /// </summary>
        public IPOConfigAuraAthenaReportRunner(DetailsData detailsData, Config config, ReportHubAdapter adapter) : base(detailsData, config, adapter)
        {

            this.IpoConfigFilePath = m_sCsvFile;
            this.PhoneFilePath = m_sTextFile;
            this.MappingFilePath = m_sMappingFile;
            // The output folder is everything before the last slash, so the config path must
            // contain one or Substring gets -1 and throws. WriteCsvReport writes the import CSV
            // into this folder.
            int index = m_sCsvFile.LastIndexOfAny(new char[] { '\\', '/' });
            m_sConfig = m_sCsvFile.Substring(0, index);
                       
        }
        public override void RunReport()
        {
            StartReport();
        }


        public override void DisplayData(Reporter rep, BackgroundWorker worker)
        {
            // Must run first: it loads ipoText, which every section reader below depends on, and
            // it rejects empty files, wrong extensions and malformed mapping lines before any
            // parsing.
            ValidateFiles(this.IpoConfigFilePath, this.PhoneFilePath, this.MappingFilePath);
            AuraAthenaSystem system = ReadSystemDataFromCSV(this.IpoConfigFilePath);
            List<AuraAthenaUser> users = ReadUserDataFromCSV(this.IpoConfigFilePath);
            List<AuraAthenaExtension> extensions = ReadExtensionDataFromCSV(this.IpoConfigFilePath);
            List<AuraAthenaLocation> locations = ReadLocationDataFromCSV(this.IpoConfigFilePath);
            // An empty phone path gives an empty list, which leaves phoneType unset on every user
            // row and produces no SIP Endpoint Evaluation entries.
            List<AuraAthenaPhoneData> phoneData = ReadPhoneData(this.PhoneFilePath);        
            List<string> event_log = new List<string>();
            // Parsed only after ValidateFiles has checked that each non-comment line splits into
            // exactly one key and one value.
            Dictionary<string, string> m_mappingData = ReadMappingData(this.MappingFilePath);
            List<AuraAthenaCsvReportData> csvReportData = new List <AuraAthenaCsvReportData>();
            List<AuraAthenaUserReportData> userData = new List<AuraAthenaUserReportData>();
            List<string> phones = new List<string>();
            string swVesion = "";
            string macAddress = "";


            //Validate User Extension Available or Not
            foreach (var user in users)
            {
                // A user becomes a Sheet1 row only with a non-empty extension and at least one
                // non-empty name. All other users get one event log line. That includes users who
                // have an extension but no names, even though the message speaks of a missing
                // extension.
                if (user.extension != "")
                {
                    if (user.name != "" || user.fullName != "")
                    {
                        userData.Add(new AuraAthenaUserReportData
                        {
                            login = GetLogin(user),
                            extension = user.extension,
                            firstName = GetName(user, true),
                            lastName = GetName(user, false),
                            emailAddress = GetEmailAddr(user, system.name),
                        });
                        continue;
                    }
                }
                event_log.Add($"Extension value not found for user \"{(!string.IsNullOrEmpty(user.name) ? user.name : user.fullName)}\"");
            }
            //Generate Data for Sheet1
            var users_loc = from u in users
                join e in extensions on u.extension equals e.extensionName
                 join l in locations on e.locationId equals l.locationId
                 select new {u.extension, u.fullName, u.voiceMailEmail, l.locationName};

            

            // The query above is an inner join, so a user whose extension or location ID has no
            // match gets no office. If several joined rows share an extension, the last one's
            // location name wins.
            foreach (var userData1 in userData)
            {
                foreach (var user in users_loc)
                {
                    if (userData1.extension == user.extension)
                    {
                        userData1.office = user.locationName;
                    }
                }
            }

            // The phone's model is the first space-separated word of its type. If several phone
            // rows share an extension, the last one wins.
            if (phoneData.Count != 0)
            {
                foreach (var userdata in userData)
                {
                    foreach (var phone in phoneData)
                    {
                        if (userdata.extension == phone.extension)
                        {
                            userdata.phoneType = GetPhoneModel(phone.phoneType);
                        }
                    }
                }
            }

            //Generate Data for CSV File
            foreach (var user in users)
            {
                // Uses the same filter as the Sheet1 rows, so the import CSV and Sheet1 list the
                // same users in the same order.
                if (user.extension != "")
                {
                    if (user.name != "" || user.fullName!="") {
                        // The email from GetEmailAddr gets its domain replaced when the mapping
                        // has a non-empty "Email Domain". Work phone is "Extension Prefix" plus
                        // the extension. For example, prefix "+1555" and extension "201" give
                        // "+1555201".
                        csvReportData.Add(new AuraAthenaCsvReportData
                        {
                            email = GetEmailWithMappingData(GetEmailAddr(user, system.name), m_mappingData),
                            firstName = GetName(user, true),
                            middleName = "",
                            lastName = GetName(user, false),
                            workPhone = m_mappingData.ContainsKey("Extension Prefix") ? m_mappingData["Extension Prefix"] + user.extension : user.extension,
                            cellPhone = user.cellPhone
                        });
                    }
                   
                }
                
            }

            //Write data in Spreadsheet
            List<string> lstWorksheetNames = GetWorkSheets();
            m_report.SetWorkSheets(lstWorksheetNames.Count);
             

             var _reportTable = ToUserDataTable(userData);
             if (_reportTable != null)
             {
                string[,] saRet = null;
                  // Order matters. SettingData allocates saRet and places the table's columns
                  // through columnSquence, then SettingMappingData writes the mapping values into
                  // the columns that were left free.
                  SettingData(ref iColumnCnt, ref saRet, _reportTable);
                 SettingMappingData(ref saRet, _reportTable, m_mappingData);
                    int iSheet = 0;
                   m_report.OpenWorksheet(iSheet, workSheetName);
                   // m_rowCount includes the extra empty row allocated by SettingData.
                   m_report.PopulateSpreadsheet(workSheetName, sCell, iColumnCnt, m_rowCount, saRet);               
             }

            
            if (event_log != null)
            {
                // One row per event message, with "Warning!" in the first column and the message
                // in the second, written from A2. With no messages the array has zero rows.
                String[,] saRet = new String[event_log.Count(), 2];
               
                for (int j = 0; j < event_log.Count(); j++)
                {
                    saRet[j, 0] = "Warning!";
                    saRet[j, 1] = event_log[j];
                }
                int iSheet = 0;
                m_report.OpenWorksheet(iSheet, workSheetName2);
                m_report.PopulateSpreadsheet("Event Logs", "A2", 2, event_log.Count, saRet);
            }

            //generate Data for sheet3
            foreach (var item in phoneData)
            {
                // The registration version field is split on single spaces. Only records with at
                // least six words are evaluated: word 4 (zero-based) is the firmware version and
                // word 5 is the MAC, upper-cased.
                string[] segments = item.swVersion.Split(' ');
                if (segments.Count() > 5)
                {
                    if (!(string.IsNullOrEmpty(segments[4])))
                    {
                        swVesion = segments[4];
                        macAddress = string.IsNullOrEmpty(segments[5]) ? "" : segments[5].ToUpper();
                        // A phone matching none of the three models, or whose model and version
                        // fit neither branch, adds no line. For example, type "J1xx" with version
                        // "4.1.0" compares as 1 against 4.0.0.0.0 and is reported as supported.
                        if ((item.phoneType.Contains(modelTypeJ1) && (versionCompare(swVesion, version_4_0_0_0_0) >= 0))
                            || (item.phoneType.Contains(modelTypeB199) && (versionCompare(swVesion, version_1_0_7_0_0) >= 0))
                            || (item.phoneType.Contains(modelTypeK175B) && (versionCompare(swVesion, version_3_0_0_0_0) >= 0)))
                        {
                            phones.Add("Extension " + item.extension + " is type " + item.phoneType + " version " + swVesion + " with MAC " + macAddress + " - Supported by the AutoConfiguration service.");
                        }
                        else if ((item.phoneType.Contains(modelTypeJ1) && (versionCompare(swVesion, version_4_0_0_0_0) < 0))
                            || (item.phoneType.Contains(modelTypeB199) && (versionCompare(swVesion, version_1_0_7_0_0) < 0))
                            || (item.phoneType.Contains(modelTypeK175B) && (versionCompare(swVesion, version_3_0_0_0_0) < 0)))
                        {
                            phones.Add("Extension " + item.extension + " is type " + item.phoneType + " version " + swVesion + " with MAC " + macAddress + " - Upgrade required to be supported by the AutoConfiguration service.");
                        }
                    }

                }
                    
            }
            if (phones != null)
            {
                // Only the first of the two allocated columns is filled; each status sentence sits
                // in column A from A2 down.
                String[,] saRet = new String[phones.Count(), 2];

                for (int j = 0; j < phones.Count(); j++)
                {
                    saRet[j, 0] = phones[j];
                }
                int iSheet = 0;
                m_report.OpenWorksheet(iSheet, workSheetName3);
                m_report.PopulateSpreadsheet("SIP Endpoint Evaluation", "A2", 2, phones.Count(), saRet);
                // Autofits one column, using the Sheet1 table's row count plus one that
                // SettingData left in m_reportTable, not the number of phone lines.
                ConfigureSpreadsheet(1);
            }

            //Write CSV File
            WriteCsvReport(csvReportData);

        }

        /// <summary>
        /// Returns a system whose name is the first comma field of the last row between the
        /// markers. If the section has no rows, name stays unset. Any failure, such as a missing
        /// marker or a missing line after the start marker, surfaces as the System_Info message.
        /// </summary>
        public AuraAthenaSystem ReadSystemDataFromCSV(string fileName)
        {
            try
            {
                if (!ipoText.Contains("System_Info_Start") || !ipoText.Contains("System_Info_End"))
                {
                    throw new Exception();
                }
                using (StreamReader sr = new StreamReader(fileName))
                {
                    string currentLine;
                    while ((currentLine = sr.ReadLine()) != null)
                    {
                        if (currentLine.StartsWith("System_Info_Start"))
                        {
                            break;
                        }
                    }
                    if (currentLine == null)
                    {
                        throw new Exception();
                    }
                    // The line right after the start marker is consumed here. If it is the end
                    // marker the section is empty; otherwise it is skipped as a header and the
                    // rows are read from the next line on.
                    currentLine = sr.ReadLine();
                    AuraAthenaSystem _system = new AuraAthenaSystem();
                    if (!currentLine.StartsWith("System_Info_End"))
                    {
                        while ((currentLine = sr.ReadLine()) != null)
                        {
                            if (currentLine.StartsWith("System_Info_End"))
                            {
                                break;
                            }                         
                            string[] segments = currentLine.Split(',');
                            // Each row overwrites the name, so the last row before System_Info_End
                            // is the one that is kept.
                            _system.name = segments[0];
                        }
                    }
                    return _system;
                }
            }
            catch
            {
                string sError = "Missing 'System_Info' Data in File! Please select a valid CSV file...";
                throw new Exception(sError);
            }
        }

        /// <summary>
        /// Uses the same marker scan as ReadSystemDataFromCSV and skips the first line after
        /// User_Info_Start. Each row must have at least 103 comma-separated fields. A shorter row
        /// raises an index exception that the catch reports as the User_Info message.
        /// </summary>
        public List<AuraAthenaUser> ReadUserDataFromCSV(string fileName)
        {
            try
            {
                if (!ipoText.Contains("User_Info_Start") || !ipoText.Contains("User_Info_End"))
                {
                    throw new Exception();
                }
                using (StreamReader sr = new StreamReader(fileName))
                {
                    string currentLine;
                    while ((currentLine = sr.ReadLine()) != null)
                    {
                        if (currentLine.StartsWith("User_Info_Start"))
                        {
                            break;
                        }
                    }
                    if (currentLine == null)
                    {
                        throw new Exception();
                    }
                    currentLine = sr.ReadLine();
                    List<AuraAthenaUser> users = new List<AuraAthenaUser>();
                    if (!currentLine.StartsWith("User_Info_End"))
                    {
                        while ((currentLine = sr.ReadLine()) != null)
                        {
                            if (currentLine.StartsWith("User_Info_End"))
                            {
                                break;
                            }
                            string[] segments = currentLine.Split(',');
                            // Field positions used: 0 name, 3 full name, 4 extension, 26 voicemail
                            // email, 102 cell phone. Rows are split on plain commas with no quote
                            // handling.
                            users.Add(new AuraAthenaUser
                            {
                                name = segments[0],
                                extension = segments[4],
                                fullName = segments[3],
                                voiceMailEmail = segments[26],
                                cellPhone = segments[102]
                            });
                        }
                    }
                    return users;
                }
            }
            catch
            {
                string sError = "Missing 'User_Info' Data in File! Please select a valid CSV file...";
                throw new Exception(sError);
            }
        }

        /// <summary>
        /// Reads the Extension_Info section in the same way. Each row needs at least 62 fields:
        /// field 1 is the extension matched against users, and field 61 is the location ID matched
        /// against locations.
        /// </summary>
        public List<AuraAthenaExtension> ReadExtensionDataFromCSV(string fileName)
        {
            try
            {
                if (!ipoText.Contains("Extension_Info_Start") || !ipoText.Contains("Extension_Info_End"))
                {
                    throw new Exception();
                }
                using (StreamReader sr = new StreamReader(fileName))
                {
                    string currentLine;
                    while ((currentLine = sr.ReadLine()) != null)
                    {
                        if (currentLine.StartsWith("Extension_Info_Start"))
                        {
                            break;
                        }
                    }
                    if (currentLine == null)
                    {
                        throw new Exception();
                    }
                    currentLine = sr.ReadLine();
                    List<AuraAthenaExtension> extensions = new List<AuraAthenaExtension>();
                    if (!currentLine.StartsWith("Extension_Info_End"))
                    {
                        while ((currentLine = sr.ReadLine()) != null)
                        {
                            if (currentLine.StartsWith("Extension_Info_End"))
                            {
                                break;
                            }
                            string[] segments = currentLine.Split(',');
                            extensions.Add(new AuraAthenaExtension
                            {
                              extensionName = segments[1],
                              locationId = segments[61]
                            });
                        }
                    }
                    return extensions;
                }
            }
            catch
            {
                string sError = "Missing 'Extension_Info' Data in File! Please select a valid CSV file...";
                throw new Exception(sError);
            }
        }

        /// <summary>
        /// Unlike the other section readers, a missing Location_Info marker is not an error.
        /// </summary>
        public List<AuraAthenaLocation> ReadLocationDataFromCSV(string fileName)
        {
            try
            {
                if (!ipoText.Contains("Location_Info_Start") || !ipoText.Contains("Location_Info_End"))
                {
                    // Without a location section, one location with ID "0" and an empty name is
                    // returned. Extensions whose location ID is "0" then join to an empty office,
                    // and all others get no office.
                    return new List<AuraAthenaLocation>()
                    {
                        new AuraAthenaLocation
                        {
                            locationName = "",
                            locationId = "0"
                        }
                    };                  
                }
                using (StreamReader sr = new StreamReader(fileName))
                {
                    string currentLine;
                    while ((currentLine = sr.ReadLine()) != null)
                    {
                        if (currentLine.StartsWith("Location_Info_Start"))
                        {
                            break;
                        }
                    }
                    if (currentLine == null)
                    {
                        throw new Exception();
                    }
                    currentLine = sr.ReadLine();
                    List<AuraAthenaLocation> locations = new List<AuraAthenaLocation>();
                    if (!currentLine.StartsWith("Location_Info_End"))
                    {
                        while ((currentLine = sr.ReadLine()) != null)
                        {
                            if (currentLine.StartsWith("Location_Info_End"))
                            {
                                break;
                            }
                            string[] segments = currentLine.Split(',');
                            // Field 1 is the displayed location name and field 2 is the ID that
                            // extensions refer to.
                            locations.Add(new AuraAthenaLocation
                            {
                                locationName = segments[1],
                                locationId = segments[2]
                            });
                        }
                    }
                    return locations;
                }
            }
            catch
            {
                string sError = "Missing 'Location_Info' Data in File! Please select a valid CSV file...";
                throw new Exception(sError);
            }
        }

        /// <summary>
        /// Rows are read after one header line, and each needs at least 10 comma fields. Field 1 is
        /// the extension, 3 the phone type and 9 the space-separated version record that
        /// DisplayData parses. Any failure becomes a single "valid SIP Phone Registration" message.
        /// </summary>
        public List<AuraAthenaPhoneData> ReadPhoneData(string fileName)
        {
            try
            {
                List<AuraAthenaPhoneData> phoneData = new List<AuraAthenaPhoneData>();
                if (fileName != "")
                {
                    using (StreamReader sr = new StreamReader(fileName))
                    {
                        string headerLine = sr.ReadLine();
                        string currentLine;

                        while ((currentLine = sr.ReadLine()) != null)
                        {
                            string[] segments = currentLine.Split(',');
                            phoneData.Add(new AuraAthenaPhoneData
                            {
                                extension = segments[1],
                                phoneType = segments[3],
                                swVersion = segments[9]
                            });
                        }
                    }
                }     
                return phoneData;
            }
            catch
            {
                string sError = "Please select a valid 'SIP Phone Registration' Text file...";
                throw new Exception(sError);
            }
        }


        //Mapping Data for Sheet - 1
        public Dictionary<string, string> ReadMappingData(string mappingFile)
        {
            // An empty path yields an empty dictionary, so every mapping lookup falls back to its
            // default.
            Dictionary<string, string> mappingData = new Dictionary<string, string>();
            if (mappingFile!="")
            {
                using (StreamReader sr = new StreamReader(mappingFile))
                {
                    string currentLine;
                    while ((currentLine = sr.ReadLine()) != null)
                    {
                        if (currentLine.StartsWith("#") || string.IsNullOrEmpty(currentLine))
                        {
                            continue;
                        }
                        // Keys and values are trimmed; a repeated key keeps its last value. For
                        // example, "Package : Basic" stores "Package" → "Basic".
                        string[] keyPair = currentLine.Split(':');
                        mappingData[keyPair[0].Trim()] = keyPair[1].Trim();
                    }
                }
            }
            
            return mappingData;
        }

        /// <summary>
        /// Depends on m_reportTable being set by SettingData. The row count it passes is that
        /// table's rows plus one, whatever sheet was opened last.
        /// </summary>
        public void ConfigureSpreadsheet(int iColumnCnt)
        {

            int rowCnt = 0;
            object pTemp6 = null;
            rowCnt += m_reportTable.Rows.Count + 1;
            m_report.AutoFitColWidth(rowCnt, iColumnCnt, pTemp6, 0);
        }

        /// <summary>
        /// Uses the full name when it is non-empty and otherwise the login name, then splits at the
        /// first space. For example, "Ann Marie Lee" gives first name "Ann" and last name "Marie
        /// Lee". A name with no space is returned whole for both parts.
        /// </summary>
        public string GetName(AuraAthenaUser user, bool firstName)
        {
            string _fullName = user.fullName.Length > 0 ? user.fullName : user.name;
            string _name = "";
            if (_fullName.Contains(' '))
            {
                int _lastIndex = _fullName.IndexOf(' ');                                
                if (firstName)
                {
                    _name = _fullName.Substring(0, _lastIndex);
                }
                else
                {
                    _name = _fullName.Substring(_lastIndex + 1);
                }
            }
            else
            {
                _name = _fullName;
            }                
            return _name;
        }

        /// <summary>
        /// Returns the first space-separated word when there is more than one. For example, "ABC
        /// 123" gives "ABC". A single word, or null, is returned unchanged.
        /// </summary>
        public string GetPhoneModel(string phoneType)
        {
            if(phoneType != null)
            {
                string[] segments = phoneType.Split(' ');
                if (segments.Length > 1)
                {
                    return segments[0];
                } 
            }            
            return phoneType;
        }

        /// <summary>
        /// Login priority is: the part of the voicemail email before the first '@' (so "jdoe@host"
        /// gives "jdoe"), then the name with spaces turned into underscores, then the extension.
        /// </summary>
        public string GetLogin(AuraAthenaUser user)
        {
            string login = "";
            if(user.voiceMailEmail.Contains("@"))
            {
                int _lastIndex = user.voiceMailEmail.IndexOf('@');
                login = user.voiceMailEmail.Substring(0, _lastIndex);
            } else if(user.name.Length > 0)
            {
                login = user.name.Replace(" ", "_");
            } else
            {
                login = user.extension;
            }
            return login;
        }

        /// <summary>
        /// Email priority is: the voicemail email if it contains '@'; then the underscored name at
        /// SysName with ".example" appended; then the extension at SysName without that suffix;
        /// otherwise an empty string.
        /// </summary>
        public string GetEmailAddr(AuraAthenaUser user, string SysName)
        {
            string emailAddress = "";
            if(user.voiceMailEmail.Contains("@"))
            {
                emailAddress = user.voiceMailEmail;
            } else if(user.name.Length > 0)
            {
                emailAddress = $"{user.name.Replace(" ", "_")}@{SysName}.example";
            } else if(user.extension.Length > 0)
            {
                emailAddress = $"{user.extension}@{SysName}";
            }
            return emailAddress;
        }

        public string GetEmailWithMappingData(string email, Dictionary<string, string> mappingData)
        {
            string userEmail = email;
            if (mappingData.ContainsKey("Email Domain") && !string.IsNullOrEmpty(mappingData["Email Domain"]))
            {
                string domain = mappingData["Email Domain"].Replace("@", "");
                if (userEmail.Contains("@"))
                {
                    string prefix = userEmail.Split('@')[0];
                    userEmail = $"{prefix}@{domain}";
                } 
            }
            return userEmail;
        }

        /// <summary>
        /// The type parameter shadows the model class name. One column is made per public instance
        /// property, named after it, and one row per item holds the property values in the same
        /// order. An empty list gives a table with columns but no rows.
        /// </summary>
        public DataTable ToUserDataTable<AuraAthenaUserReportData>(List<AuraAthenaUserReportData> items)
        {
            DataTable dataTable = new DataTable(typeof(AuraAthenaUserReportData).Name);
            //Get all the properties
            System.Reflection.PropertyInfo[] Props = typeof(AuraAthenaUserReportData).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            foreach (System.Reflection.PropertyInfo prop in Props)
            {
                //Setting column names as Property names
                dataTable.Columns.Add(prop.Name);
            }
            foreach (AuraAthenaUserReportData item in items)
            {
                var values = new object[Props.Length];
                for (int i = 0; i < Props.Length; i++)
                {
                    //inserting property values to datatable rows
                    values[i] = Props[i].GetValue(item, null);
                }
                dataTable.Rows.Add(values);
            }
            return dataTable;
        }

        /// <summary>
        /// Checks the config file, then the phone file and the mapping file only when their paths
        /// are non-empty. Each check reads the whole file and maps failures to messages by
        /// exception type. The catch order matters: IOException and DivideByZeroException must come
        /// before the general Exception catch, or every failure would get the "Invalid File type"
        /// message.
        /// </summary>
        public void ValidateFiles(string ipoConfigFilePath, string phoneFilePath, string mappingFilePath)
        {

            try
            {
                this.ipoText = File.ReadAllText(ipoConfigFilePath);
                // Dividing by the text length raises DivideByZeroException for an empty file,
                // which the second catch reports as missing data. The extension check comes after,
                // so an empty file is reported as empty even when its extension is wrong.
                int _checkEmptyFile = 1 / (ipoText.Length);
                if (Path.GetExtension(ipoConfigFilePath) != ".csv")
                {
                    throw new Exception();
                }
            }
            catch (IOException)
            {
                throw new Exception($"Cannot access the file \"{ipoConfigFilePath}\" because it is being used by another process.");
            }
            catch (DivideByZeroException)
            {
                throw new Exception("Missing Data in File! Please select a valid Ipo Config Csv file..");
            }
            catch (Exception)
            {
                throw new Exception("Invalid File type! Please select a valid CSV file.");
            }

            if (phoneFilePath != "")
            {
                try
                {
                    var _phoneText = File.ReadAllText(phoneFilePath);
                    int _checkEmptyFile = 1 / (_phoneText.Length);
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
                catch (Exception)
                {
                    throw new Exception("Invalid File type! Please select a valid text file.");
                }
            }

            if (mappingFilePath != "")
            {               
                try
                {
                    var mappingText = File.ReadAllText(mappingFilePath);   
                    int _checkEmptyFile = 1 / (mappingText.Length);
                    //Check Mapping File is in valid key pair format seperated by ':' 
                    using (StreamReader sr = new StreamReader(mappingFilePath))
                    {
                        string currentLine;
                        while ((currentLine = sr.ReadLine()) != null)
                        {
                            if (currentLine.StartsWith("#") || string.IsNullOrEmpty(currentLine))
                            {
                                continue;
                            }
                            string[] keyPair = currentLine.Split(':');
                            // A line must split into exactly two parts on ':', otherwise the
                            // division below raises DivideByZeroException and the mapping format
                            // message is shown. For example, "Phone Password: a:b" splits into
                            // three parts and is rejected.
                            int _isKeyPair = keyPair.Count() == 2 ? 2 : 0;
                            int _checkMapingFileValidFormat = 1 / _isKeyPair;
                            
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
                    throw new Exception($"Invalid Mapping File! The file should follow the formatting \"{"key:value"}\" and cannot be empty.");
                }
                catch (Exception)
                {
                    throw new Exception("Invalid Mapping File type! Please select a valid text file.");
                }
            }
        }
        /// <summary>
        /// Allocates saRet as (table rows + 1) × max(30, table columns), and writes each table row
        /// into the same array row. columnSquence decides which output column each source column
        /// goes to. The last array row stays empty.
        /// </summary>
        public void SettingData(ref int iColumnCnt, ref String[,] saRet, DataTable dt)
        {
            m_reportTable = dt;
            m_rowCount = 0;
            iColumnCnt = 3 * 10;
            if (m_reportTable.Columns.Count > iColumnCnt)
            {
                iColumnCnt = m_reportTable.Columns.Count;
            }            
            m_rowCount += m_reportTable.Rows.Count + 1;
            int iRow = 0;
            int iCol = 0;
            int ColLen = 0;
            int i = 0;
            int j = 0;
            int key;
            saRet = new String[m_rowCount, iColumnCnt];
          
                    if (m_reportTable.Rows.Count > 0)
                    {
                        ColLen = m_reportTable.Columns.Count;
                        foreach (DataRow rw in m_reportTable.Rows)
                        {
                            iCol = 0;
                            for (j = 0; j < ColLen; j++)
                            {
                                // Trace for one row: source column 0 goes to output column 1, then
                                // 1→2, 2→3, 3→5, 4→11, 5→15, 6→17 and 7→29. The next target is 30,
                                // which equals the column count, so any source column past the
                                // eighth is dropped.
                                iCol = columnSquence.TryGetValue(iCol, out key) ? key : iCol;
                                if(iCol == iColumnCnt)
                                {
                                    break;
                                }
                                saRet[iRow, iCol] = rw[j].ToString();
                                iCol++;
                            }
                            iRow++;
                        }
                    }
                iRow++;
            i++;
        }
        public void WriteCsvReport(List<AuraAthenaCsvReportData> csvReportData)
        {
            DateTime dateTime = DateTime.Now;
            // The timestamp runs down to tenths of a second, so runs in different tenths write
            // separate files instead of overwriting one.
            string _time = dateTime.ToString("yyyyMMdd-HHmmssf");
            // The file goes into the config CSV's folder. Values are written separated by commas
            // as they are, with no quoting.
            using (StreamWriter writer = new StreamWriter(Path.Combine(m_sConfig, $"Spaces Import for Contoso {_time}.csv")))
            {
                writer.WriteLine("email,firstname,middlename,lastname,workphone,cellphone");
                foreach (AuraAthenaCsvReportData csv in csvReportData)
                {
                    var line = string.Format("{0},{1},{2},{3},{4},{5}", csv.email, csv.firstName, csv.middleName, csv.lastName, csv.workPhone, csv.cellPhone);
                    writer.WriteLine(line);
                    writer.Flush();
                }
            }
        }

        /// <summary>
        /// Runs after SettingData on the same array, one pass per table row. Column 0 gets the
        /// Department (or "/Root" when the key is present but empty), 4 the Package, and 6 and 7
        /// the portal and phone passwords. Column 5's domain is replaced like
        /// GetEmailWithMappingData does, and column 11 gets the extension prefix.
        /// </summary>
        public void SettingMappingData(ref String[,] saRet, DataTable dt, Dictionary<string, string> mappingData)
          {          
            int rowCnt = dt.Rows.Count;
            for(int i = 0; i < rowCnt; i++)
            {
                if (mappingData.ContainsKey("Department"))
                {
                    saRet[i, 0] = string.IsNullOrEmpty(mappingData["Department"]) ? "/Root" : mappingData["Department"];
                }
                if (mappingData.ContainsKey("Package"))
                {
                    saRet[i, 4] = mappingData["Package"];
                }
                if (mappingData.ContainsKey("Email Domain") && !string.IsNullOrEmpty(mappingData["Email Domain"]))
                {
                    string domain = mappingData["Email Domain"].Replace("@", "");
                    if (saRet[i, 5].Contains("@"))
                    {
                        string prefix = saRet[i, 5].Split('@')[0];
                        saRet[i, 5] = $"{prefix}@{domain}";                         
                    }

                }
                if (mappingData.ContainsKey("Portal Password"))
                {
                    saRet[i, 6] = mappingData["Portal Password"];
                }
                if (mappingData.ContainsKey("Phone Password"))
                {
                    saRet[i, 7] = mappingData["Phone Password"];
                }
                // The prefix is added only when column 11 already holds text, so rows without that
                // value stay blank instead of showing just the prefix.
                if (!string.IsNullOrEmpty(saRet[i, 11]) && mappingData.ContainsKey("Extension Prefix"))
                {
                    saRet[i, 11] = mappingData["Extension Prefix"] + saRet[i, 11];
                }
            }
        }
        
        /// <summary>
        /// Returns 1, -1 or 0. For example, "4.1.2" against "4.0.0.0.0" gives 1 at the second part,
        /// and "3.9" gives -1 at the first. "4.0" equals "4.0.0.0.0" because missing parts count as
        /// 0.
        /// </summary>
        public int versionCompare(string swVersion, string inputVersion)
        {
            int vnum1 = 0, vnum2 = 0;

            // storing starting index of version string 
            int i = 0, j = 0;

            // loop until we reach the end of both 'swVersion' and 'inputVersion' 
            while (i < swVersion.Length || j < inputVersion.Length)
            { 
                // storing subversion values of both strings in 'vnum1' and 'vnum2' 
                // by converting their digits into integer values 
                while (i < swVersion.Length && swVersion[i] != '.')
                {
                    vnum1 = vnum1 * 10 + (swVersion[i] - '0');
                    i++;
                }
                while (j < inputVersion.Length && inputVersion[j] != '.')
                {
                    vnum2 = vnum2 * 10 + (inputVersion[j] - '0');
                    j++;
                }

                // comparing subversions if vnum1 > vnum2 then swVersion
                // is greater if vnum2 > vnum1 then inputVersion is greater if vnum1 = vnum2 then both are equal 
                if (vnum1 > vnum2)
                    return 1;
                if (vnum2 > vnum1)
                    return -1;

                // resetting vnum1 and vnum2 to '0' for next string if both are not equal 
                vnum1 = vnum2 = 0;
                i++;
                j++;
            }

            // returning 0 if both versions are equals 
            return 0;
        }
    }
}
