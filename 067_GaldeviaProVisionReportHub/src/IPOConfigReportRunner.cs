/*
 * Builds a multi-sheet spreadsheet report from a sectioned configuration CSV and an optional phone
 * registration text file. DisplayData first calls ValidateFiles, which caches the CSV text in
 * ipoText; each section reader checks that text for its start and end markers before streaming the
 * file. The readers' records are joined into user rows carrying office and phone details, and are
 * also turned into call queue and IVR rows that look up numbers in the porting list. Each list
 * becomes a DataTable by reflection. For each table, SettingData sets the shared fields
 * iColumnCnt, m_rowCount and m_reportTable, which PopulateSpreadsheet and ConfigureSpreadsheet
 * then read, so that call order must hold.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Linq;
using Galdevia.ProVision.ReportHub.Data;
using Galdevia.ProVision.ReportHub.Model;
using System.ComponentModel;
using System.Data;
using System.Collections;

namespace Galdevia.ProVision.ReportHub
{
    public class IPOConfigReportRunner : ReportRunner
    {
        string IpoConfigFilePath;
        /// <summary>
        /// Whole text of the configuration CSV, set by ValidateFiles. Every section reader tests it
        /// for its markers; before ValidateFiles runs it is null, and the readers then fail with
        /// their "Missing" message.
        /// </summary>
        string ipoText;
        string PhoneFilePath;
        /// <summary>
        /// Table last passed to SettingData; ConfigureSpreadsheet reads its row count, so it always
        /// refers to the sheet just populated.
        /// </summary>
        DataTable m_reportTable;
        List<Porting> portingData;
        /// <summary>
        /// Lookup built once from portingData by FillPortingDataList. Item1 is matched against a
        /// queue or menu name, Item2 is collected as a phone number and Item3 as an IVR note.
        /// </summary>
        List<Tuple<string, string, string>> lstPortingData;
        /// <summary>
        /// Row count of the last SettingData array: the table's data rows plus one.
        /// </summary>
        int m_rowCount;
        /// <summary>
        /// Column count shared by reference with SettingData, which overwrites it for every table
        /// before it is used.
        /// </summary>
        int iColumnCnt;
        /// <summary>
        /// With no entries, the first user table's columns keep their own positions.
        /// </summary>
        private readonly Dictionary<int, int> userListColumnSquence = new Dictionary<int, int>
        {
        };
        /// <summary>
        /// Target positions are looked up from the position reached so far. For the second user
        /// block, the first four columns land at offsets 0, 4, 6 and 8. Trace: 0 is written at 0; 1
        /// maps to 4; after 4 comes 5, which maps to 6; after 6 comes 7, which maps to 8.
        /// </summary>
        private readonly Dictionary<int, int> userListColumnSquence2 = new Dictionary<int, int>
        {
            { 1,4},
            { 5,6},
            { 7,8},
        };

        /// <summary>
        /// Traced through SettingData, the first three porting columns land at positions 0, 2 and
        /// 3. Position 1 maps to 2, and the next step starts from 3.
        /// </summary>
        private readonly Dictionary<int, int> portingColumnSquence = new Dictionary<int, int>
        {
            { 1,2},
            { 2,9},
        };

        /// <summary>
        /// Traced through SettingData, successive call queue columns land at 0, 1, 17, 12, 5, 13
        /// and 3. Each write moves to the next position, which is then remapped (2→17, 18→12, 13→5,
        /// 6→13, 14→3). An eighth column would go to 4.
        /// </summary>
        private readonly Dictionary<int, int> CallQueuesColumnSquence = new Dictionary<int, int>
        {
            {1,1},
            {2,17},
            {18,12},
            {13,5},
            {6,13},
            {14,3},
        };

        /// <summary>
        /// Traced through SettingData, the first five IVR columns land at 0, 2, 3, 4 and 1.
        /// </summary>
        private readonly Dictionary<int, int> IVRsColumnSquence = new Dictionary<int, int>
        {
            {1,2},
            {3,3},
            {4,4},
            {5,1}
        };

        /// <summary>
        /// Translates the ring mode in field 9 of a hunt group row into the label written to the
        /// sheet. Any mode not listed passes through unchanged.
        /// </summary>
        private readonly Dictionary<string, string> HuntRingMapDictionary = new Dictionary<string, string>
        {
            { "RingGroup", "Simultaneous" },
            { "RingHunt", "Sequential" },
            { "RingRotary", "Rotating" },
            { "RingIdle", "Rotating" },
        };
        public List<Porting> PortingData { get { return portingData; } set { portingData = value; } }

        string workSheetName1 = "User List";
        string workSheetName2 = "Porting";
        string worksheetCallQueues = "Call Queues";
        string worksheetIVRs = "IVRs";
        /// <summary>
        /// Start cells for the user sheet. The second user block is written at S2, on the same
        /// worksheet to the right of the first.
        /// </summary>
        string sCell = "A2";
        string sCell2 = "S2";


        /// <summary>
        /// Marker lines that bound the hunt group and auto attendant sections; ReadDataFromCSV
        /// turns those sections into call queue and IVR rows.
        /// </summary>
        private const string HUNTGRP_INFO_START = "HuntGroup_Info_Start";
        private const string HUNTGRP_INFO_END = "HuntGroup_Info_End";
        private const string AUTOATTND_INFO_START = "AutoAttendant_Info_Start";
        private const string AUTOATTND_INFO_END = "AutoAttendant_Info_End";

        /// <summary>
        /// Each name serves three roles: the simple type name that ReadDataFromCSV resolves by
        /// reflection, the switch key in CreateDataList, and the layout key in SettingData.
        /// </summary>
        private const string CALLQUEUES = "CallQueues";
        private const string IVRS = "IVRs";

        public IPOConfigReportRunner(DetailsData detailsData, Config config, ReportHubAdapter adapter) : base(detailsData, config, adapter)
        {
            // An empty PhoneFilePath means no phone file was chosen. ValidateFiles and
            // ReadPhoneData both skip the file in that case.
            IpoConfigFilePath = m_sCsvFile;
            PhoneFilePath = m_sTextFile;
            // The CSV path must contain a slash. With none, LastIndexOf gives -1 and Substring
            // throws.
            int nIndex = m_sCsvFile.LastIndexOfAny(new char[] { '\\', '/' });
            m_sConfig = m_sCsvFile.Substring(0, nIndex);
        }
        public override void RunReport()
        {
            StartReport();
        }

        public override void DisplayData(Reporter rep, BackgroundWorker worker)
        {
            // Must run before any reader: it fills ipoText, and it throws a user-facing message
            // for an empty, locked or wrongly typed file.
            ValidateFiles(IpoConfigFilePath, PhoneFilePath);

            List<User> UserLst;
            List<Extension> ExtensionLst;
            List<Location> LocationLst;
            List<Phone> PhoneLst;
            IList CallQueuesLst;
            IList IVRsLst;
            List<UserListReportData> userDataList = new List<UserListReportData>();
            List<UserListReportDataSection2> userDataList2 = new List<UserListReportDataSection2>();

            UserLst = ReadUserDataFromCSV(IpoConfigFilePath);

            ExtensionLst = ReadExtensionDataFromCSV(IpoConfigFilePath);

            LocationLst = ReadLocationDataFromCSV(IpoConfigFilePath);

            // Porting data has to be read before the call queue and IVR sections. Their row
            // builders take phone numbers from portingData through FillPortingDataList.
            portingData = ReadPortingDataFromCSV(IpoConfigFilePath);

            PhoneLst = ReadPhoneData(PhoneFilePath);

            // Returns null when the section markers are absent. ToDataTable then passes the null
            // on, and the call queue sheet is skipped.
            CallQueuesLst = ReadDataFromCSV(IpoConfigFilePath, HUNTGRP_INFO_START, HUNTGRP_INFO_END, CALLQUEUES);

            IVRsLst = ReadDataFromCSV(IpoConfigFilePath, AUTOATTND_INFO_START, AUTOATTND_INFO_END, IVRS);

            foreach (var i_user in UserLst)
            {
                // A user is dropped only when extension, name and e-mail are all empty.
                if (i_user.extension != "" || i_user.fullName != "" || i_user.voiceMailEmail != "")
                {
                    userDataList.Add(new UserListReportData
                    {
                        extension = i_user.extension,
                        firstName = GetName(i_user.fullName, true),
                        lastName = GetName(i_user.fullName, false),
                        emailAddress = i_user.voiceMailEmail
                    });
                }
            }

            // Converted here, before office and phone values are filled in. For "userlist",
            // SettingData writes only the first four columns anyway.
            var table = ToUserDataTable(userDataList);


            // Inner joins: a user whose extension has no extension record, or whose location id
            // has no location, yields no row, and that user's office stays unset. When the
            // location section is missing, the placeholder location with id "0" is the only one
            // that can match.
            var query = from m1 in UserLst
                        join m2 in ExtensionLst on m1.extension equals m2.extensionName
                        join m3 in LocationLst on m2.locationId equals m3.locationId
                        select new
                        {
                            extension = m1.extension,
                            fullName = m1.fullName,
                            email = m1.voiceMailEmail,
                            locationName = m3.locationName
                        };

            foreach (var userData in userDataList)
            {
                // The query is deferred, so it runs again for every user. If several rows match,
                // the last one sets the office.
                foreach (var userLocation in query)
                {
                    if (userData.extension == userLocation.extension)
                    {
                        userData.office = userLocation.locationName;
                    }
                }
            }

            if (PhoneLst.Count != 0)
            {
                foreach (var userData in userDataList)
                {
                    foreach (var phone in PhoneLst)
                    {
                        // If two phone records share an extension, the later one overwrites the
                        // earlier model, MAC and firmware.
                        if (userData.extension == phone.extension)
                        {
                            userData.phoneType = GetPhoneModel(phone.phoneType);
                            userData.macAddress = GetMacAddress(phone.macAddressAndFirmware);
                            userData.firmware = GetFirmware(phone.macAddressAndFirmware);
                        }
                    }
                }
            }

            // The second section copies the office and phone fields after they have been filled,
            // unlike the first table.
            foreach (var userData in userDataList)
            {
                userDataList2.Add(new UserListReportDataSection2
                {
                    office = userData.office,
                    phoneType = userData.phoneType,
                    macAddress = userData.macAddress,
                    firmware = userData.firmware
                });
            }

            var table2 = ToUserDataTable(userDataList2);

            var table3 = ToPortingDataTable(portingData);

            var table4 = ToDataTable(CallQueuesLst, typeof(CallQueues));

            var table5 = ToDataTable(IVRsLst, typeof(IVRs));

            // The worksheet count is taken from the base class list before any sheet is opened.
            List<string> workSheetList = GetWorkSheets();

            m_report.SetWorkSheets(workSheetList.Count);

            // ToUserDataTable never returns null, so both user blocks and the porting sheet are
            // always written. Only the call queue and IVR tables can be null.
            if (table != null)
            {
                string[,] saRet = null;
                // SettingData sets iColumnCnt, saRet, m_rowCount and m_reportTable, and the next
                // three calls read them. Moving those calls before SettingData would use the
                // previous table's values.
                SettingData(ref iColumnCnt, ref saRet, table, "userlist");
                int iWorkSheet = 0;
                m_report.OpenWorksheet(iWorkSheet, workSheetName1);
                m_report.PopulateSpreadsheet(workSheetName1, sCell, iColumnCnt, m_rowCount, saRet);
                ConfigureSpreadsheet(iColumnCnt);
            }


            if (table2 != null)
            {
                string[,] saRet = null;
                SettingData(ref iColumnCnt, ref saRet, table2, "userlist2");
                int iWorkSheet = 0;
                // Reopens the same "User List" sheet, so the second block sits beside the first
                // instead of on a new sheet.
                m_report.OpenWorksheet(iWorkSheet, workSheetName1);
                m_report.PopulateSpreadsheet(workSheetName1, sCell2, iColumnCnt, m_rowCount, saRet);
                ConfigureSpreadsheet(iColumnCnt);
            }

            if (table3 != null)
            {
                string[,] saRet = null;
                SettingData(ref iColumnCnt, ref saRet, table3, "porting");
                int iWorkSheet = 0;
                m_report.OpenWorksheet(iWorkSheet, workSheetName2);
                m_report.PopulateSpreadsheet(workSheetName2, sCell, iColumnCnt, m_rowCount, saRet);
                ConfigureSpreadsheet(iColumnCnt);
            }

            if (table4 != null)
            {
                string[,] saRet = null;
                SettingData(ref iColumnCnt, ref saRet, table4, CALLQUEUES);
                int iWorkSheet = 0;
                m_report.OpenWorksheet(iWorkSheet, worksheetCallQueues);
                // Call queue data starts one row lower than the other sheets, at A3.
                m_report.PopulateSpreadsheet(worksheetCallQueues, "A3", iColumnCnt, m_rowCount, saRet);
                ConfigureSpreadsheet(iColumnCnt);
            }

            if (table5 != null)
            {
                string[,] saRet = null;
                SettingData(ref iColumnCnt, ref saRet, table5, IVRS);
                int iWorkSheet = 0;
                m_report.OpenWorksheet(iWorkSheet, worksheetIVRs);
                m_report.PopulateSpreadsheet(worksheetIVRs, sCell, iColumnCnt, m_rowCount, saRet);
                ConfigureSpreadsheet(iColumnCnt);
            }
        }
        /// <summary>
        /// Checks ipoText for both User_Info markers, then streams the file to the start marker. It
        /// skips the one line after the marker and reads rows until the end marker or the end of
        /// the file. Any failure becomes the same "Missing 'User_Info'" exception, including a row
        /// with fewer than 27 fields, since field 26 is read.
        /// </summary>
        public List<User> ReadUserDataFromCSV(string fileName)
        {
            try
            {
                if (!ipoText.Contains("User_Info_Start") || !ipoText.Contains("User_Info_End"))
                {
                    throw new Exception();
                }

                using (StreamReader sr = new StreamReader(fileName))
                {
                    string line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        if (line.StartsWith("User_Info_Start")) { break; }
                    }
                    if (line == null)
                    {
                        throw new Exception();
                    }

                    // The line right after the start marker is never parsed. If it is the end
                    // marker, the list is empty; if the file ends there, line is null and the
                    // StartsWith call fails into the catch.
                    line = sr.ReadLine();
                    List<User> UserList = new List<User>();
                    if (!line.StartsWith("User_Info_End"))
                    {
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line.StartsWith("User_Info_End"))
                            {
                                break;
                            }

                            // A plain comma split, so a quoted field that contains a comma shifts
                            // every later index.
                            string[] values = line.Split(',');

                            UserList.Add(new User
                            {
                                extension = values[4],
                                fullName = values[3],
                                voiceMailEmail = values[26]
                            });
                        }
                    }

                    return UserList;
                }
            }
            catch
            {
                throw new Exception("Missing 'User_Info' Data in File! Please select a valid CSV file...");
            }
        }
        /// <summary>
        /// Same scan as the user reader, applied to the Extension_Info section. Each row needs at
        /// least 62 fields, because the location id is read from field 61.
        /// </summary>
        public List<Extension> ReadExtensionDataFromCSV(string fileName)
        {
            try
            {
                if (!ipoText.Contains("Extension_Info_Start") || !ipoText.Contains("Extension_Info_End"))
                {
                    throw new Exception();
                }

                using (StreamReader sr = new StreamReader(fileName))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (line.StartsWith("Extension_Info_Start")) { break; }
                    }
                    if (line == null)
                    {
                        throw new Exception();
                    }

                    line = sr.ReadLine();
                    List<Extension> ExtensionList = new List<Extension>();
                    if (!line.StartsWith("Extension_Info_End"))
                    {
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line.StartsWith("Extension_Info_End"))
                            {
                                break;
                            }

                            string[] values = line.Split(',');

                            ExtensionList.Add(new Extension
                            {
                                extensionName = values[1],
                                locationId = values[61]
                            });
                        }
                    }

                    return ExtensionList;
                }
            }
            catch
            {
                throw new Exception("Missing 'Extension_Info' Data in File! Please select a valid CSV file...");
            }
        }

        /// <summary>
        /// Generic section reader. It returns null when either marker is missing, where the user
        /// and extension readers throw instead. Rows are handed to CreateDataList, which adds the
        /// typed objects to a List&lt;T&gt; whose T is found by name. An unknown ClassName gives a
        /// null type, MakeGenericType throws, and the catch reports the START marker as missing.
        /// </summary>
        public IList ReadDataFromCSV(string fileName, string START, string END, string ClassName)
        {
            try
            {
                if (!ipoText.Contains(START) || !ipoText.Contains(END))
                {
                    return null;
                }

                using (StreamReader sr = new StreamReader(fileName))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (line.StartsWith(START)) { break; }
                    }
                    if (line == null)
                    {
                        throw new Exception();
                    }

                    line = sr.ReadLine();
                    // Picks the first type of the model whose simple name equals ClassName.
                    Type type = (from t in typeof(CallQueues).Assembly.GetTypes()
                                 where t.Name == ClassName
                                 select t).FirstOrDefault();

                    var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));

                    if (!line.StartsWith(END))
                    {
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line.StartsWith(END))
                            {
                                break;
                            }

                            string[] values = line.Split(',');

                            CreateDataList(ClassName, values, list);
                        }
                    }

                    return list;
                }
            }
            catch
            {
                throw new Exception("Missing '" + START + "' Data in File! Please select a valid CSV file...");
            }
        }

        /// <summary>
        /// Any other class name adds nothing, so the reader returns an empty list for it.
        /// </summary>
        public void CreateDataList(string ClassName, string[] values, IList DataList)
        {
            switch (ClassName)
            {
                case CALLQUEUES:
                    CreateCallQueuesDataList(values, DataList);
                    break;
                case IVRS:
                    CreateIVRsDataList(values, DataList);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Turns one hunt group row into a CallQueues entry; the row must have at least 18 fields.
        /// The members field is pipe separated. With "201|202|", the pipes become ", " to give
        /// "201, 202, ", and the final two characters are then removed, leaving "201, 202".
        /// </summary>
        public void CreateCallQueuesDataList(string[] values, IList DataList)
        {
            // Lazily builds lstPortingData on the first row and returns at once on later rows.
            FillPortingDataList();

            string mappedValue;

            string Members_Extension = values[4] == string.Empty ? string.Empty : values[4].Replace("|", ", ").Remove(values[4].Replace("|", ", ").Length - 2);
            string Ring_Type = HuntRingMapDictionary.TryGetValue(values[9], out mappedValue) ? mappedValue : values[9];

            IList QueueList = DataList;
            CallQueues CallQueues = new CallQueues();
            CallQueues.QueueName = values[0];
            // Leading zeros are stripped, so "0201" becomes "201" and "000" becomes an empty
            // string.
            CallQueues.Extension = values[2].TrimStart(new char[] { '0' });
            CallQueues.VMEmail = values[17];
            CallQueues.RingType = Ring_Type;
            CallQueues.MembersExtension = Members_Extension;
            CallQueues.UserRingTime = values[3];

            // Every non-empty porting number whose Item1 equals the queue name, joined with ", ";
            // the result is empty when none match.
            CallQueues.PhoneNumber = string.Join(", ",
                                                from s in lstPortingData
                                                where s.Item1 == values[0] && s.Item2 != string.Empty
                                                select s.Item2);

            QueueList.Add(CallQueues);
        }

        /// <summary>
        /// Turns one auto attendant row into an IVRs entry; the row must have at least 20 fields.
        /// Phone numbers come from the same porting lookup as call queues.
        /// </summary>
        public void CreateIVRsDataList(string[] values, IList DataList)
        {
            FillPortingDataList();
            IList MenuList = DataList;
            IVRs IVRs = new IVRs();
            IVRs.MenuName = values[0];
            IVRs.PhoneNumber = string.Join(", ",
                                                from s in lstPortingData
                                                where s.Item1 == values[0] && s.Item2 != string.Empty
                                                select s.Item2);
            // Prompts come from fields 12, 14, 16 and 18, but only when field 12 is non-empty.
            // Empty later fields still leave separators: "a", "b", "", "" gives "a, b, , ".
            IVRs.PromptName = values[12] != string.Empty ? string.Join(", ", new[] { values[12], values[14], values[16], values[18] }) : string.Empty;
            // Notes are the Item3 values of the same matching porting rows, with duplicates
            // removed and order kept.
            IVRs.Notes = string.Join(", ", (from s in lstPortingData
                                            where s.Item1 == values[0] && s.Item2 != string.Empty
                                            select s.Item3).ToArray().Distinct());
            // Menu extensions follow the same rule, built from fields 13, 15, 17 and 19 and keyed
            // on field 13.
            IVRs.MenuExt = values[13] != string.Empty ? string.Join(", ", new[] { values[13], values[15], values[17], values[19] }) : string.Empty;

            MenuList.Add(IVRs);
        }

        /// <summary>
        /// Builds lstPortingData once per instance. Later changes to PortingData are not reflected
        /// once it exists. Each tuple takes the Porting properties at positions 1, 0 and 2 of
        /// GetProperties as Item1, Item2 and Item3, converted with ToString.
        /// </summary>
        public void FillPortingDataList()
        {
            if (lstPortingData != null)
                return;

            PropertyInfo[] properties = typeof(Porting).GetProperties();

            lstPortingData = new List<Tuple<string, string, string>>();
            foreach (var portValue in portingData)
            {
                lstPortingData.Add(new Tuple<string, string, string>(properties[1].GetValue(portValue, null).ToString(), properties[0].GetValue(portValue, null).ToString(), properties[2].GetValue(portValue, null).ToString()));
            }
        }

        /// <summary>
        /// When the section is missing, it returns a single placeholder location with an empty name
        /// and id "0" instead of failing. Otherwise each row needs at least three fields.
        /// </summary>
        public List<Location> ReadLocationDataFromCSV(string fileName)
        {
            try
            {
                if (!ipoText.Contains("Location_Info_Start") || !ipoText.Contains("Location_Info_End"))
                {
                    return new List<Location>() { new Location { locationName = "", locationId = "0" } };
                }

                using (StreamReader sr = new StreamReader(fileName))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (line.StartsWith("Location_Info_Start")) { break; }
                    }
                    if (line == null)
                    {
                        throw new Exception();
                    }

                    line = sr.ReadLine();
                    List<Location> LocationList = new List<Location>();
                    if (!line.StartsWith("Location_Info_End"))
                    {
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line.StartsWith("Location_Info_End"))
                            {
                                break;
                            }

                            string[] values = line.Split(',');

                            LocationList.Add(new Location
                            {
                                locationName = values[1],
                                locationId = values[2]
                            });
                        }
                    }

                    return LocationList;
                }
            }
            catch
            {
                throw new Exception("Missing 'Location_Info' Data in File! Please select a valid CSV file...");
            }
        }
        /// <summary>
        /// Reads the IncallRoute_Info section into Porting records. Each row needs at least 19
        /// fields. The destination has its leading zeros trimmed, so it can equal a queue extension
        /// written without them.
        /// </summary>
        public List<Porting> ReadPortingDataFromCSV(string fileName)
        {
            try
            {
                if (!ipoText.Contains("IncallRoute_Info_Start") || !ipoText.Contains("IncallRoute_Info_End"))
                {
                    throw new Exception();

                }

                using (StreamReader sr = new StreamReader(fileName))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (line.StartsWith("IncallRoute_Info_Start")) { break; }
                    }
                    if (line == null)
                    {
                        throw new Exception();
                    }

                    line = sr.ReadLine();
                    List<Porting> PortingList = new List<Porting>();
                    if (!line.StartsWith("IncallRoute_Info_End"))
                    {
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line.StartsWith("IncallRoute_Info_End"))
                            {
                                break;
                            }

                            string[] values = line.Split(',');

                            PortingList.Add(new Porting
                            {
                                icrNumber = values[2],
                                icrDestination = values[5].TrimStart(new char[] { '0' }),
                                icrTargetList = values[18]
                            });
                        }
                    }

                    return PortingList;
                }
            }
            catch
            {
                throw new Exception("Missing 'IncallRoute_Info' Data in File! Please select a valid CSV file...");
            }
        }
        /// <summary>
        /// An empty path gives an empty list, which DisplayData treats as "no phone data". The
        /// first line is skipped as a header. Every later line, blank lines included, must split
        /// into at least ten comma fields, or the whole read fails with the phone file message.
        /// </summary>
        public List<Phone> ReadPhoneData(string fileName)
        {
            try
            {
                List<Phone> PhoneList = new List<Phone>();
                if (fileName != "")
                {
                    using (StreamReader sr = new StreamReader(fileName))
                    {
                        string line;
                        line = sr.ReadLine();

                        while ((line = sr.ReadLine()) != null)
                        {
                            string[] values = line.Split(',');

                            PhoneList.Add(new Phone
                            {
                                extension = values[1],
                                phoneType = values[3],
                                macAddressAndFirmware = values[9]
                            });
                        }
                    }
                }
                return PhoneList;
            }
            catch
            {
                throw new Exception("Please select a valid 'Sip Phone Registration' Text file...");
            }
        }

        /// <summary>
        /// Splits at the first space. "Ann Lee Smith" gives first name "Ann" and last name "Lee
        /// Smith". A name with no space, such as "Ann", gives first name "Ann" and an empty last
        /// name.
        /// </summary>
        public string GetName(string fullName, bool firstName)
        {
            string Name = "";
            if (fullName.Contains(" "))
            {
                int count = fullName.IndexOf(" ");
                if (firstName)
                {
                    Name = fullName.Substring(0, count);
                }
                else
                {
                    Name = fullName.Substring(count + 1);
                }
            }
            else if (firstName)
            {
                Name = fullName;
            }
            return Name;
        }

        /// <summary>
        /// Field 9 of a phone line must split on single spaces into exactly six tokens, and the
        /// sixth is taken. For "a b c d F M" this returns "M"; any other token count, including
        /// extra spaces, returns an empty string.
        /// </summary>
        public string GetMacAddress(string macAddressAndFirmware)
        {
            string[] macaddressAndfirmware = macAddressAndFirmware.Split(' ');
            if (macaddressAndfirmware.Length == 6)
            {
                return macaddressAndfirmware[5];
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Same six-token rule, taking the fifth token: "a b c d F M" returns "F".
        /// </summary>
        public string GetFirmware(string macAddressAndFirmware)
        {
            string[] macaddressAndfirmware = macAddressAndFirmware.Split(' ');
            if (macaddressAndfirmware.Length == 6)
            {
                return macaddressAndfirmware[4];
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the first space-separated word when there are several. A single word or null
        /// comes back unchanged.
        /// </summary>
        public string GetPhoneModel(string phoneType)
        {
            if (phoneType != null)
            {
                string[] phoneModel = phoneType.Split(' ');
                if (phoneModel.Length > 1)
                {
                    return phoneModel[0];
                }
            }
            return phoneType;
        }

        /// <summary>
        /// The type parameter reuses a model name but is an ordinary generic parameter, so this
        /// works for both user row types. Columns take the public instance property names and get
        /// the default string column type. Values are read once, at conversion time.
        /// </summary>
        public DataTable ToUserDataTable<UserListReportData>(List<UserListReportData> items)
        {
            var dataTable = new DataTable(typeof(UserListReportData).Name);

            PropertyInfo[] properties = typeof(UserListReportData).GetProperties(BindingFlags.Public | BindingFlags.Instance);

            foreach (PropertyInfo prop in properties)
                dataTable.Columns.Add(prop.Name); ;
            foreach (UserListReportData item in items)
            {
                var values = new object[properties.Length];
                for (int i = 0; i < properties.Length; i++)
                {
                    values[i] = properties[i].GetValue(item, null);
                }
                dataTable.Rows.Add(values);
            }
            return dataTable;
        }

        /// <summary>
        /// Same conversion as ToUserDataTable; the type parameter named Porting is also just a
        /// generic parameter.
        /// </summary>
        public DataTable ToPortingDataTable<Porting>(List<Porting> items)
        {
            var dataTable = new DataTable(typeof(Porting).Name);

            PropertyInfo[] properties = typeof(Porting).GetProperties(BindingFlags.Public | BindingFlags.Instance);

            foreach (PropertyInfo prop in properties)
                dataTable.Columns.Add(prop.Name); ;
            foreach (Porting item in items)
            {
                var values = new object[properties.Length];
                for (int i = 0; i < properties.Length; i++)
                {
                    values[i] = properties[i].GetValue(item, null);
                }
                dataTable.Rows.Add(values);
            }
            return dataTable;
        }

        /// <summary>
        /// Non-generic form for the reflection-built lists. Null input returns null, which makes
        /// DisplayData skip that sheet.
        /// </summary>
        public DataTable ToDataTable(IList items, Type type)
        {
            if (items == null) return null;
            var dataTable = new DataTable(type.Name);

            PropertyInfo[] properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);

            foreach (PropertyInfo prop in properties)
                dataTable.Columns.Add(prop.Name); ;
            foreach (var item in items)
            {
                var values = new object[properties.Length];
                for (int i = 0; i < properties.Length; i++)
                {
                    values[i] = properties[i].GetValue(item, null);
                }
                dataTable.Rows.Add(values);
            }
            return dataTable;
        }

        /// <summary>
        /// The parameter shadows the field of the same name. The row count comes from
        /// m_reportTable, so this must follow the SettingData call for the same table.
        /// </summary>
        public void ConfigureSpreadsheet(int iColumnCnt)
        {
            int iFirstRow = 0;
            Object oColRange = null;
            iFirstRow += m_reportTable.Rows.Count + 1;
            m_report.AutoFitColWidth(iFirstRow, iColumnCnt, oColRange, 0); //Auto fit all columns
        }

        /// <summary>
        /// Reads the whole CSV into ipoText and divides by its length, so an empty file raises
        /// DivideByZeroException and gets the "Missing Data" message. The extension must be exactly
        /// ".csv"; case counts, so ".CSV" is rejected by the general catch. ipoText is assigned
        /// before the extension check, so it remains set even when that check throws.
        /// </summary>
        public void ValidateFiles(string ipoConfigFilePath, string phoneFilePath)
        {
            try
            {
                ipoText = File.ReadAllText(ipoConfigFilePath);
                var length = 1 / ipoText.Length;
                var fileType = System.IO.Path.GetExtension(ipoConfigFilePath);
                if (fileType != ".csv")
                {
                    throw new Exception();
                }
            }
            catch (IOException)
            {
                throw new Exception(String.Format("Cannot access the file \"{0}\" because it is being used by another process.", ipoConfigFilePath));
            }
            catch (DivideByZeroException)
            {
                throw new Exception("Missing Data in File! Please select a valid Ipo Config Csv file..");
            }
            catch (Exception)
            {
                throw new Exception("Invalid File type! Please select a valid CSV file.");
            }

            // The phone file is checked only when a path was given: it must be non-empty and end
            // exactly in ".txt".
            if (phoneFilePath != "")
            {
                try
                {
                    string phoneText = File.ReadAllText(phoneFilePath);
                    var length = 1 / phoneText.Length;
                    var fileType = System.IO.Path.GetExtension(phoneFilePath);
                    if (fileType != ".txt")
                    {
                        throw new Exception();
                    }
                }
                catch (IOException)
                {
                    throw new Exception(String.Format("Cannot access the file \"{0}\" because it is being used by another process.", phoneFilePath));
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
        }

        /// <summary>
        /// Popuates the array for the output report data
        /// </summary>
        /// <param name="dt">Data Table</param>
        public void SettingData(ref int iColumnCnt, ref string[,] saRet, DataTable dt, string type)
        {
            // Each layout fixes a column count and a position map. Any type string not listed,
            // "porting" included, gets the porting layout with ten columns.
            Dictionary<int, int> dictionary;
            if (type == "userlist")
            {
                dictionary = userListColumnSquence;
                iColumnCnt = 4;
            }
            else if (type == "userlist2")
            {
                dictionary = userListColumnSquence2;
                iColumnCnt = 9;
            }
            else if (type == CALLQUEUES)
            {
                dictionary = CallQueuesColumnSquence;
                iColumnCnt = 19;
            }
            else if (type == IVRS)
            {
                dictionary = IVRsColumnSquence;
                iColumnCnt = 19;
            }
            else
            {
                dictionary = portingColumnSquence;
                iColumnCnt = 10;
            }
            // These two fields are read after this call by PopulateSpreadsheet, through
            // m_rowCount, and by ConfigureSpreadsheet, through m_reportTable.
            m_reportTable = dt;
            m_rowCount = 0;
            m_rowCount += m_reportTable.Rows.Count + 1;
            Int32 iRow = 0;
            Int32 iCol = 0;
            Int32 iInnerColCount = 0;
            Int32 dictColIndex = 0;
            Int32 dictOldColIndex = 0;
            // The array has one row more than the table has data rows. The loop fills rows from
            // index 0 onward, so the last row keeps null entries. Cells skipped by the position
            // map also stay null.
            saRet = new string[m_rowCount, iColumnCnt];
            if (m_reportTable.Rows.Count > 0)
            {
                iInnerColCount = m_reportTable.Columns.Count;
                foreach (DataRow row in m_reportTable.Rows)
                {
                    iCol = 0;
                    // dictOldColIndex walks the source columns in order, while iCol is the target
                    // position; iCol is remapped before each write and advanced by one after it.
                    for (dictOldColIndex = 0; dictOldColIndex < iInnerColCount; dictOldColIndex++)
                    {
                        iCol = dictionary.TryGetValue(iCol, out dictColIndex) ? dictColIndex : iCol;
                        // Reaching the column count ends the row, so later source columns are
                        // dropped. For "userlist", with no map, only columns 0 to 3 are written.
                        if (iCol == iColumnCnt)
                        {
                            break;
                        }
                        saRet[iRow, iCol] = row[dictOldColIndex].ToString();
                        iCol++;
                    }
                    iRow++;
                }
            }
        }
    }
}
