/*
 * Builds a two-sheet spreadsheet report with one creation row per hunt group in an IPO config CSV.
 * It logs a warning for each group whose ring mode has no mapped type. DisplayData calls
 * ValidateFiles first, which loads ipoText for the marker checks, then reads the HuntGroup_Info
 * and IncallRoute_Info sections and the optional mapping file. A group's displayed number comes
 * from a matching incoming call route when its SIP name equals its extension, and from its
 * extension otherwise. Rows pass through ToUserDataTable and SettingData into a string grid for
 * the main sheet, and warnings fill an Event Logs sheet.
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
    public class IPOConfigHuntGroupCreationReportRunner : ReportRunner
    {
        private string IpoConfigFilePath;
        private string PhoneFilePath;
        private string MappingFilePath;
        private string workSheetName = "Kurmi_export_Create_HG";
        private string workSheetName2 = "Event Logs";
        private String ipoText;
        /// <summary>
        /// Top-left cell of the main sheet's grid; the warnings sheet starts at A2 instead.
        /// </summary>
        private String sCell = "A7";
        /// <summary>
        /// Set by SettingData and read by ConfigureSpreadsheet, so SettingData has to run first.
        /// </summary>
        private DataTable m_reportTable;
        private int m_rowCount;
        private int iColumnCnt;
        /// <summary>
        /// Filled by GetType while the row loop runs; each entry becomes a row on the Event Logs
        /// sheet.
        /// </summary>
        private List<string> eventLog = new List<string>();
        /// <summary>
        /// Only target 1 is redirected, to 2. Table columns 0, 1, 2 and onward land at 0, 2, 3 and
        /// onward, so grid column 1 stays empty and ten columns reach column 11.
        /// </summary>
        private Dictionary<int, int> columnSquence = new Dictionary<int, int>()
        {
            {1,2}
        };

        public IPOConfigHuntGroupCreationReportRunner(DetailsData detailsData, Config config, ReportHubAdapter adapter)
            : base(detailsData, config, adapter)
        {
            IpoConfigFilePath = this.m_sCsvFile;
            MappingFilePath = this.m_sMappingFile;
            // Assumes the path contains a slash. With none, Substring(0, -1) throws.
            int lastIndex = m_sCsvFile.LastIndexOfAny(new char[] { '\\', '/' });
            // Keeps the directory of the CSV without its trailing separator in the base field
            // m_sConfig.
            m_sConfig = m_sCsvFile.Substring(0, lastIndex);
        }

        public override void RunReport()
        {
            StartReport();
        }
        
        public override void DisplayData(Reporter rep, BackgroundWorker worker)
        {
            // Must run before the readers, because they search ipoText for their section markers.
            ValidateFiles(IpoConfigFilePath, MappingFilePath);
            List<HuntGroupsCreation> huntGroups = ReadHuntGroupDataFromCSV(IpoConfigFilePath);
            List<IncallRouteInfo> iRules = ReadIncallRouteInfoDataFromCSV(IpoConfigFilePath);
            List<HuntGroupCreationReportData> output = new List<HuntGroupCreationReportData>();
            Dictionary<string, string> mappingTable = ReadMappingData(MappingFilePath);

            // Shared across loop iterations and cleared at the end of each one, so a group with no
            // matching route shows (None) instead of the previous group's number.
            string sDisplayedNumber = "";
            foreach (HuntGroupsCreation huntGroup in huntGroups)
            {
                // When the SIP name equals the extension, the number comes from incoming call
                // routes whose destination is the group's name or extension. The loop does not
                // stop early, so the last match wins: routes 100 to Sales and then 200 to 300, for
                // group Sales at 300, give 200.
                if (huntGroup.sipName == huntGroup.extension)
                {
                    foreach (IncallRouteInfo iRule in iRules)
                    {
                        if (iRule.iCRDestination == huntGroup.name || iRule.iCRDestination == huntGroup.extension)
                        {
                            sDisplayedNumber = iRule.iCRNumber;
                        }
                    }
                }
                else
                {
                    // Otherwise the extension is shown without the mapped prefix.
                    sDisplayedNumber = huntGroup.extension;
                }

                // An empty name or displayed number becomes (None). Only the extension takes the
                // prefix, so prefix 9 on extension 300 gives 9300 while the displayed number stays
                // 300.
                output.Add(new HuntGroupCreationReportData()
                {
                    name = (String.IsNullOrEmpty(huntGroup.name)) ? "(None)" : huntGroup.name,
                    extension = (mappingTable.ContainsKey("Extension Prefix")) ? mappingTable["Extension Prefix"] + huntGroup.extension : huntGroup.extension,
                    displayedNumber = (String.IsNullOrEmpty(sDisplayedNumber)) ? "(None)" : sDisplayedNumber,
                    type = GetType(huntGroup),
                    allocateDepartment = "/Root",
                    groupNumber = "(None)",
                    messageCenter = "(None)",
                    processing = "Immediate",
                    trackingNumber = "(None)",
                    comment = "(None)"
                });
                sDisplayedNumber = "";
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

            if (eventLog != null)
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
        /// Reads the IncallRoute_Info section with the same marker scan as the hunt group reader.
        /// Field 5 is the destination matched against group names and extensions, and field 2 is
        /// the number shown. A line with fewer than six fields, or any other failure, becomes the
        /// missing IncallRoute_Info message.
        /// </summary>
        public List<IncallRouteInfo> ReadIncallRouteInfoDataFromCSV(string fileName)
        {
            try
            {
                // Each marker must appear in the text and also at the start of a line; otherwise
                // the scan reaches end of file and the method throws.
                if (!ipoText.Contains("IncallRoute_Info_Start") || !ipoText.Contains("IncallRoute_Info_End")) { throw new Exception(); }

                using (StreamReader sr = new StreamReader(fileName))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (line.StartsWith("IncallRoute_Info_Start")) { break; }
                    }

                    if (line == null) { throw new Exception(); }
                    // The line right after the start marker is consumed without being parsed; if
                    // it is the end marker, an empty list is returned.
                    line = sr.ReadLine();

                    List<IncallRouteInfo> iRules = new List<IncallRouteInfo>();
                    if (!line.StartsWith("IncallRoute_Info_End"))
                    {
                        // If no end marker line follows, reading stops at end of file and the rows
                        // read so far are returned.
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line.StartsWith("IncallRoute_Info_End")) { break; }

                            //Split the text based on the ',' delimiter                    
                            string[] items = line.Split(',');

                            iRules.Add(new IncallRouteInfo()
                            {
                                iCRDestination = items[5],
                                iCRNumber = items[2],
                            });
                        }
                    }

                    return iRules;
                }
            }
            catch
            {
                throw new Exception("Missing 'IncallRoute_Info' Data in File! Please select a valid CSV file...");
            }
        }
        /// <summary>
        /// Fields 0, 2, 48 and 9 give name, extension, SIP name and ring mode. Each line therefore
        /// needs at least 49 comma fields, or the whole read fails with the missing HuntGroup_Info
        /// message, as does a null ipoText.
        /// </summary>
        public List<HuntGroupsCreation> ReadHuntGroupDataFromCSV(string fileName)
        {
            try
            {
                if (!ipoText.Contains("HuntGroup_Info_Start") || !ipoText.Contains("HuntGroup_Info_End")) { throw new Exception(); }

                using (StreamReader sr = new StreamReader(fileName))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (line.StartsWith("HuntGroup_Info_Start")) { break; }
                    }

                    if (line == null) { throw new Exception(); }
                    // Skips the line after the start marker without parsing it; an immediate end
                    // marker yields an empty list.
                    line = sr.ReadLine();

                    List<HuntGroupsCreation> huntGroups = new List<HuntGroupsCreation>();
                    if (!line.StartsWith("HuntGroup_Info_End"))
                    {
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line.StartsWith("HuntGroup_Info_End")) { break; }

                            //Split the text based on the ',' delimiter                    
                            string[] items = line.Split(',');

                            huntGroups.Add(new HuntGroupsCreation()
                            {
                                name = items[0],
                                extension = items[2],
                                sipName = items[48],
                                ringMode = items[9],
                            });
                        }
                    }

                    return huntGroups;
                }
            }
            catch
            {
                throw new Exception("Missing 'HuntGroup_Info' Data in File! Please select a valid CSV file...");
            }
        }
        /// <summary>
        /// Builds a trimmed key-to-value dictionary in which a repeated key keeps its last value.
        /// It relies on ValidateFiles having checked that each used line splits into two parts,
        /// which keeps items[1] in range. An empty path gives an empty dictionary.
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
        /// Turns a list into a DataTable with one string column per public instance property and
        /// one row of property values per item. The type parameter shadows the model class name and
        /// is inferred from the argument.
        /// </summary>
        public DataTable ToUserDataTable<HuntGroupCreationReportData>(List<HuntGroupCreationReportData> items)
        {
            DataTable dataTable = new DataTable(typeof(HuntGroupCreationReportData).Name);
            // Column order follows GetProperties, and SettingData then remaps the columns by
            // position.
            var Props = typeof(HuntGroupCreationReportData).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);

            foreach (var prop in Props)
            {
                dataTable.Columns.Add(prop.Name);
            }

            foreach (HuntGroupCreationReportData item in items)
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
        /// An overload taking a hunt group, separate from the parameterless object.GetType.
        /// RingIdle maps to Most idle agent, and RingRotary and RingHunt both map to Circular. Any
        /// other value, including an empty one, logs a warning that names the group and returns an
        /// empty Type.
        /// </summary>
        public string GetType(HuntGroupsCreation huntGroup)
        {
            if (huntGroup.ringMode == "RingIdle") { return "Most idle agent"; }
            else if (huntGroup.ringMode == "RingRotary" || huntGroup.ringMode == "RingHunt") { return "Circular"; }
            else { eventLog.Add(string.Format("Hunt Group {0} requires a value to be manually entered in the 'Type' field", huntGroup.name)); }
            return "";
        }
        /// <summary>
        /// Checks the CSV and, when a path is given, the mapping file, and turns each failure into
        /// an Exception with a message for the user. Dividing by a zero length, or by zero for a
        /// bad line, raises DivideByZeroException, which selects the matching message.
        /// </summary>
        public void ValidateFiles(string ipoConfigFilePath, string mappingFilePath)
        {
            try
            {
                ipoText = File.ReadAllText(ipoConfigFilePath);
                int UselessVariable = 1 / (ipoText.Length);

                // The extension test runs after reading, so access errors and empty files report
                // their own messages first.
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
            catch (Exception)
            {
                throw new Exception("Invalid File type! Please select a valid CSV file.");
            }

            // An empty mapping path means there is no mapping file, and this check is skipped.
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
                                // Each line that is neither a # comment nor empty must split on
                                // ':' into exactly two parts. a:b passes, while a or a:b:c divides
                                // by zero and produces the format message.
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
        /// Copies the table into a string grid with one more row than the table and at least 12
        /// columns, placing columns by walking columnSquence. Ten table columns land at 0 and 2
        /// through 11. An eleventh would target 12, which equals iColumnCnt, so it is dropped.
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

                        // Ends the row once the target passes the last grid column.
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
