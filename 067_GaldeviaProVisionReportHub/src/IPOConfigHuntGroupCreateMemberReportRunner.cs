/*
 * Builds a two-sheet spreadsheet report from an IPO config CSV: one row for each hunt group member
 * that can be placed, which ties the member's user login to the group's extension, plus a warning
 * for each member that cannot be placed. DisplayData drives the flow. ValidateFiles loads the CSV
 * into ipoText and checks the optional mapping file. The two CSV readers rely on ipoText and
 * reopen the file to scan between start and end marker lines. GetLogin joins members to users by
 * extension, and ReadMappingData supplies an optional extension prefix. Rows pass through
 * ToUserDataTable and SettingData into a string grid for the main sheet, and warnings fill a
 * second sheet.
 */
using Galdevia.ProVision.ReportHub.Data;
using Galdevia.ProVision.ReportHub.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.IO;

namespace Galdevia.ProVision.ReportHub
{
    class IPOConfigHuntGroupCreateMemberReportRunner : ReportRunner
    {
        private string IpoConfigFilePath;
        private string MappingFilePath;
        private string workSheetName = "Kurmi_export_Service_creation_2";
        private string workSheetName2 = "Event Logs";
        private String ipoText;
        /// <summary>
        /// Top-left cell of the main sheet's grid; the warnings sheet starts at A2 instead.
        /// </summary>
        private String sCell = "A7";
        /// <summary>
        /// Set by SettingData and read later by ConfigureSpreadsheet, so SettingData has to run
        /// before ConfigureSpreadsheet.
        /// </summary>
        private DataTable m_reportTable;
        /// <summary>
        /// Row count of the grid that SettingData builds: the table's rows plus one.
        /// </summary>
        private int m_rowCount;
        private int iColumnCnt;
        /// <summary>
        /// Holds one string per member that was skipped; each string becomes a row on the Event
        /// Logs sheet.
        /// </summary>
        private List<string> eventLog = new List<string>();
        /// <summary>
        /// Remaps target column indexes in SettingData: when the next target column is a key,
        /// writing jumps to its value. Starting at 0, six table columns land in grid columns 0, 2,
        /// 7, 9, 10 and 11.
        /// </summary>
        private Dictionary<int, int> columnSquence = new Dictionary<int, int>()
        {
            {1,2},
            {3,7},
            {8,9}
        };

        public IPOConfigHuntGroupCreateMemberReportRunner(DetailsData detailsData, Config config, ReportHubAdapter adapter)
            : base(detailsData, config, adapter)
        {
            IpoConfigFilePath = this.m_sCsvFile;
            MappingFilePath = this.m_sMappingFile;
            // Assumes the path contains a slash. With none, LastIndexOf returns -1 and
            // Substring throws.
            int lastIndex = m_sCsvFile.LastIndexOfAny(new char[] { '\\', '/' });
            // Keeps the directory of the CSV without its trailing separator in the base field
            // m_sConfig, e.g. C:\in\ipo.csv gives C:\in.
            m_sConfig = m_sCsvFile.Substring(0,lastIndex);
        }

        public override void RunReport()
        {
            StartReport();
        }

        public override void DisplayData(Reporter rep, BackgroundWorker worker)
        {
            // Must run first. It loads ipoText, which both CSV readers search for section markers,
            // and it turns an empty CSV or a malformed mapping file into a message meant for the
            // user.
            ValidateFiles(IpoConfigFilePath, MappingFilePath);
            List<UserData> userData = ReadUserDataFromCSV(IpoConfigFilePath);
            // Users and hunt groups come from the same file; each reader reopens the file and
            // scans for its own section.
            List<HuntGroupCreateMember> hgCreateMembers = ReadHuntGroupDataFromCSV(IpoConfigFilePath);
            List<HuntGroupCreateMemberReportData> output = new List<HuntGroupCreateMemberReportData>();
            Dictionary<string, string> mappingTable = ReadMappingData(MappingFilePath);

            foreach (HuntGroupCreateMember hgCreateMember in hgCreateMembers)
            {
                // The member field holds a pipe-separated list. Empty pieces, such as the one
                // after the trailing pipe in 201|202|, are skipped.
                foreach (string ext in hgCreateMember.extensions.Split('|'))
                {
                    if (ext != "") 
                    {
                        // Every output row carries the hunt group's extension, not the member's,
                        // with the mapped prefix in front: prefix 9 and group extension 300 give
                        // 9300.
                        string ExtPrefEXT = (mappingTable.ContainsKey("Extension Prefix")) ? mappingTable["Extension Prefix"] + hgCreateMember.extension : hgCreateMember.extension;
                        // Matches the member to a user by exact extension text; an empty login
                        // means that no user has that extension.
                        string login = GetLogin(ext, userData);

                        // A member that starts with '*', or one with no matching user, is logged
                        // as a warning instead of becoming a row. ext is non-empty here, so ext[0]
                        // is in range. For '*' members the message names the group; otherwise it
                        // names the prefixed group extension.
                        if (ext[0] == '*' || (ExtPrefEXT != null && login == ""))
                        {
                            eventLog.Add(string.Format("Hunt Group {0} member {1} is a short code, please investigate and add manually", 
                                (ext[0] == '*') ? hgCreateMember.name : ExtPrefEXT, ext));
                        }
                        else
                        {
                            // Each placed member becomes one row in which only login and extension
                            // vary; a group with three matched members yields three rows that
                            // share one extension.
                            output.Add(new HuntGroupCreateMemberReportData()
                            {
                                kindOfComponent = "coreuser",
                                login = login,
                                extension = ExtPrefEXT,
                                processing = "Immediate",
                                trackingNumber = "(None)",
                                comment = "(None)"
                            });
                        }
                    }
                }
            }

            List<string> wSheetsToCreateCollection = GetWorkSheets();
            // Passes the sheet count from GetWorkSheets to the report before any sheet is opened.
            this.m_report.SetWorkSheets(wSheetsToCreateCollection.Count);

            DataTable finalreportData = ToUserDataTable(output);
            if (finalreportData != null)
            {
                string[,] saRet = null;
                // Fills iColumnCnt, m_rowCount and m_reportTable as well as the grid; the next two
                // calls and ConfigureSpreadsheet read these values.
                SettingData(ref this.iColumnCnt, ref saRet, finalreportData);
                int max_sengments = 0;
                this.m_report.OpenWorksheet(max_sengments, this.workSheetName);
                this.m_report.PopulateSpreadsheet(this.workSheetName, this.sCell, this.iColumnCnt, this.m_rowCount, saRet);
            }

            if(eventLog != null)
            {
                // Each warning becomes a two-cell row, a fixed label and then the message; with no
                // warnings the grid has zero rows.
                string[,] content = new string[eventLog.Count(), 2];

                for (int i = 0; i < eventLog.Count(); i++)
                {
                    content[i, 0] = "Warning!";
                    content[i, 1] = eventLog[i];
                }

                int max_sengments2 = 0;
                this.m_report.OpenWorksheet(max_sengments2, this.workSheetName2);
                this.m_report.PopulateSpreadsheet(this.workSheetName2, "A2", 2, eventLog.Count(), content);
                // Reads m_reportTable, so it depends on SettingData having run above.
                ConfigureSpreadsheet(1);
            }
        }

        /// <summary>
        /// Returns one record per line between the HuntGroup_Info_Start and HuntGroup_Info_End
        /// lines. Any failure inside is replaced by the single missing-data message. That includes
        /// a null ipoText when ValidateFiles has not run, and a line with fewer than five comma
        /// fields.
        /// </summary>
        public List<HuntGroupCreateMember> ReadHuntGroupDataFromCSV(string fileName)
        {
            try
            {
                // Each marker must appear somewhere in the text and, in the scan below, also at
                // the start of a line. A marker found only mid-line lets the scan reach end of
                // file, so line is null and the method throws.
                if (!ipoText.Contains("HuntGroup_Info_Start") || !ipoText.Contains("HuntGroup_Info_End")) { throw new Exception(); }

                using (StreamReader sr = new StreamReader(fileName))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (line.StartsWith("HuntGroup_Info_Start")) { break; }
                    }

                    if (line == null) { throw new Exception(); }
                    // The line right after the start marker is consumed without being parsed. If
                    // that line is already the end marker, the section counts as empty and an
                    // empty list is returned.
                    line = sr.ReadLine();

                    List<HuntGroupCreateMember> hgCreateMembers = new List<HuntGroupCreateMember>();
                    if (!line.StartsWith("HuntGroup_Info_End"))
                    {
                        // If no end marker line follows, reading stops at end of file and the rows
                        // read so far are returned.
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line.StartsWith("HuntGroup_Info_End")) { break; }

                            //Split the text based on the ',' delimiter                    
                            string[] items = line.Split(',');

                            // Field 0 is the group name, field 2 its extension and field 4 the
                            // pipe-separated member list.
                            hgCreateMembers.Add(new HuntGroupCreateMember()
                            {
                                name = items[0],
                                extensions = items[4],
                                extension = items[2],
                            });
                        }
                    }

                    return hgCreateMembers;
                }
            }
            catch
            {
                throw new Exception("Missing 'HuntGroup_Info' Data in File! Please select a valid CSV file...");
            }
        }
        /// <summary>
        /// Scans the user list in order. The first user whose extension text equals the argument
        /// supplies the login, and no match returns an empty string, which DisplayData treats as
        /// unmatched.
        /// </summary>
        public string GetLogin(string extension, List<UserData> userData)
        {
            foreach(UserData user in userData)
            {
                if (user.extension == extension) { return user.name; }
            }

            return "";
        }
        /// <summary>
        /// Checks the CSV and, when a path is given, the mapping file, and turns each failure into
        /// an Exception with a message for the user. The divisions act as checks: a zero length or
        /// a bad line divides by zero, and the DivideByZeroException selects the matching message.
        /// </summary>
        public void ValidateFiles(string ipoConfigFilePath, string mappingFilePath)
        {
            try
            {
                // The whole text is kept in ipoText for the readers' marker checks.
                ipoText = File.ReadAllText(ipoConfigFilePath);
                int UselessVariable = 1 / (ipoText.Length);

                // The extension test runs after reading, so an unreadable or empty file reports
                // its own message first; a wrong extension falls through to the general catch.
                if (Path.GetExtension(ipoConfigFilePath) != ".csv") { throw new Exception(); }
            }
            catch (System.IO.IOException)
            {
                throw new Exception("Cannot access the file \"" + ipoConfigFilePath + "\" because it is being used by another process.");
            }
            catch (DivideByZeroException)
            {
                throw new Exception("Missing Data in File! Please select a valid Ipo Config Csv file..");
            }
            catch(Exception)
            {
                throw new Exception("Invalid File type! Please select a valid CSV file.");
            }

            // An empty mapping path means there is no mapping file; ReadMappingData then returns
            // an empty dictionary.
            if (mappingFilePath != "")
            {
                try
                {
                    string myMapping = File.ReadAllText(mappingFilePath);
                    int UselessVariable = 1 / (myMapping.Length);

                    using (StreamReader sr = new StreamReader(mappingFilePath))
                    {
                        string line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (!line.StartsWith("#") && !string.IsNullOrEmpty(line))
                            {
                                string[] items = line.Split(':');
                                // Any line that is neither a # comment nor empty must split on ':'
                                // into exactly two parts. a:b passes, while a or a:b:c divides by
                                // zero and produces the format message.
                                UselessVariable = 1 / ((items.Count() == 2) ? 2 : 0);
                            }
                        }
                    }

                    // Checked after the content, so a malformed file with the wrong extension gets
                    // the format message.
                    if (Path.GetExtension(mappingFilePath) != ".txt") { throw new Exception(); }
                }
                catch (System.IO.IOException)
                {
                    throw new Exception("Cannot access the file \"" + mappingFilePath + "\" because it is being used by another process.");
                }
                catch (DivideByZeroException)
                {
                    throw new Exception("Invalid Mapping File! The file should follow the formatting \"" + "key:value" + "\" and cannot be empty.");
                }
                catch (Exception)
                {
                    throw new Exception("Invalid Mapping File type! Please select a valid text file.");
                }
            }
        }
        /// <summary>
        /// Uses the same scan as the hunt group reader, over the User_Info section. Each row gives
        /// a user name from field 0 and an extension from field 4, and any failure becomes the
        /// missing User_Info message.
        /// </summary>
        public List<UserData> ReadUserDataFromCSV(string fileName)
        {
            try
            {
                if (!ipoText.Contains("User_Info_Start") || !ipoText.Contains("User_Info_End")) { throw new Exception(); }

                using (StreamReader sr = new StreamReader(fileName))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (line.StartsWith("User_Info_Start")) { break; }
                    }

                    if (line == null) { throw new Exception(); }

                    line = sr.ReadLine();
                    List<UserData> users = new List<UserData>();

                    if (!line.StartsWith("User_Info_End"))
                    {
                        while ((line = sr.ReadLine()) != null)
                        {
                            //Exit loop once you reach user_end in file
                            if (line.StartsWith("User_Info_End")) { break;}

                            //Split the text based on the ',' delimiter                    
                            string[] items = line.Split(',');

                            users.Add(new UserData()
                            {
                                name = items[0],
                                extension = items[4],
                            });
                        }
                    }

                    return users;
                }
            }
            catch
            {
                throw new Exception("Missing 'User_Info' Data in File! Please select a valid CSV file...");
            }
        }
        /// <summary>
        /// Builds a key-to-value dictionary from the mapping file, trimming both sides, and a
        /// repeated key keeps its last value. It relies on ValidateFiles having already checked
        /// that every used line splits into two parts, which keeps items[1] in range.
        /// </summary>
        public Dictionary<string, string> ReadMappingData(string mappingFile)
        {
            Dictionary<string, string> finalMapping = new Dictionary<string, string>();

            if (mappingFile != "")
            {
                using (StreamReader sr = new StreamReader(mappingFile))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (!line.StartsWith("#") && !string.IsNullOrEmpty(line))
                        {
                            string[] items = line.Split(':');
                            finalMapping[items[0].Trim()] = items[1].Trim();
                        }
                    }
                }
            }

            return finalMapping;
        }
        /// <summary>
        /// Passes the main table's row count plus one, the given column count and no last cell to
        /// AutoFitColWidth.
        /// </summary>
        public void ConfigureSpreadsheet(int iColumnCnt)
        {
            int iTop = 0;
            object sID_LastCell = null;
            iTop += this.m_reportTable.Rows.Count + 1;
            this.m_report.AutoFitColWidth(iTop, iColumnCnt, sID_LastCell, 0);
        }
        /// <summary>
        /// Turns a list into a DataTable with one string column per public instance property, named
        /// after that property, and one row of property values per item. The type parameter shadows
        /// the model class name and is inferred from the list passed in.
        /// </summary>
        public DataTable ToUserDataTable<HuntGroupCreateMemberReportData>(List<HuntGroupCreateMemberReportData> items)
        {
            DataTable dataTable = new DataTable(typeof(HuntGroupCreateMemberReportData).Name);
            // Column order follows GetProperties, and SettingData then remaps the columns by
            // position.
            var Props = typeof(HuntGroupCreateMemberReportData).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);

            foreach (var prop in Props) 
            {
                dataTable.Columns.Add(prop.Name);
            }

            foreach (HuntGroupCreateMemberReportData item in items)
            {
                var values = new object[Props.Length];
                for (int i = 0; i < Props.Length; i++)
                {
                    values[i] = Props[i].GetValue(item, null);
                }
                dataTable.Rows.Add(values);
            }

            return dataTable;
        }
        /// <summary>
        /// Copies the table into a string grid with one more row than the table and at least 12
        /// columns. Each table column goes to the position reached by walking columnSquence. Once
        /// the next target reaches iColumnCnt, the rest of that row is dropped.
        /// </summary>
        public void SettingData(ref int iColumnCnt, ref string[,] saRet, DataTable dt)
        {
            this.m_reportTable = dt;
            this.m_rowCount = 0;
            // The grid is at least 12 columns wide, and wider when the table has more columns.
            iColumnCnt = 12;
            
            if (this.m_reportTable.Columns.Count > iColumnCnt)
            {
                iColumnCnt = this.m_reportTable.Columns.Count;
            }
            
            // Rows are written from index 0, so the grid's final row stays empty.
            this.m_rowCount += this.m_reportTable.Rows.Count + 1;
            int i = 0;
            int iColumn = 0;
            int k = 0;
            int iDisplayColumn = 0;
            int iVal = 0;
            saRet = new string[m_rowCount, iColumnCnt];

            if (this.m_reportTable.Rows.Count > 0)
            {
                k = this.m_reportTable.Columns.Count;

                foreach (DataRow drRow in this.m_reportTable.Rows)
                {
                    iColumn = 0;
                    iDisplayColumn = 0;
                    for (; iDisplayColumn < k; iDisplayColumn++)
                    {
                        
                        // A key in columnSquence redirects the target; otherwise the target
                        // follows right after the previous one.
                        iColumn = columnSquence.TryGetValue(iColumn, out iVal) ? iVal : iColumn;

                        // Ends the row once the target passes the last grid column, so any further
                        // table columns are not written.
                        if (iColumn == iColumnCnt)
                        {
                            break;
                        }

                        saRet[i, iColumn] = drRow[iDisplayColumn].ToString();
                        iColumn++;
                    }
                    i++;
                }
            }
        }
    }
}
