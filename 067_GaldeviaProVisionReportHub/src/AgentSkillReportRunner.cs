/*
 * Builds the agent skill workbook from agent and hunt-group table files found in the directory
 * held in m_sConfig. DisplayData first totals the sizes of the configured .tbl files so it can
 * report load progress. It then loads the agent-loginID records and turns the hunt-group records
 * into a key-to-skill-name lookup. For each worksheet, configured FID lists pull columns from the
 * agent data, and rows are sorted into complete rows and rows whose skill name is empty. Complete
 * rows are written in chunks of up to 1,000, continuing on a duplicated sheet when one fills up.
 * Rows with missing skills build up across worksheets and are written when the "Missing Skills"
 * worksheet comes round.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using Galdevia.ProVision.ReportHub.Data;
using Galdevia.ProVision.ReportHub.Model;

namespace Galdevia.ProVision.ReportHub
{
    /// <summary>
    /// Subclass of ReportRunner class for Agent Skill report
    /// </summary>
    public class AgentSkillReportRunner : ReportRunner
    {
        /// <summary>
        /// Directory that holds the .tbl files; DisplayData and every table constructor read from
        /// this path.
        /// </summary>
        public string DataConfig
        {
            get
            {
                return m_sConfig;
            }
            set
            {
                m_sConfig = value;
            }
        }
        /// <summary>
        /// Write-only hook that replaces m_report, the report object every spreadsheet call in
        /// DisplayData goes to.
        /// </summary>
        public BaseReport TestReport
        {
            set
            {
                m_report = value;
            }
        }
        public AgentSkillReportRunner(DetailsData detailsData, Config config, ReportHubAdapter adapter)
            : base(detailsData, config, adapter)
        {

        }
        /// <summary>
        /// Populate the data from the tables specified in the configuration
        /// </summary>
        /// <param name="rep">Reporter interface</param>
        /// <param name="worker">Worker backgound thread to check for a cancel request</param>
        public override void DisplayData(Reporter rep, BackgroundWorker worker)
        {
            // Progress uses fixed ranges: loading runs from 11 to 66 and worksheet population from
            // 66 to 81, and SetDetails starts at 81.
            List<string> listTableTypes = GetTables();
            List<string> listWorkSheets = GetWorkSheets();

            // Check if all the files are created
            long filesize = 0;
            // A configured table with no .tbl file adds nothing to filesize, so progress is
            // measured only against the files that exist.
            DirectoryInfo directory = new DirectoryInfo(m_sConfig);
            for (int index = 0; index < listTableTypes.Count; index++)
            {
                string type = listTableTypes[index];
                FileInfo[] files = directory.GetFiles(Path.GetFileName(type + ".tbl"));
                if (files.Length > 0)
                {
                    filesize += files[0].Length;
                }
            }
            // No need to check further, a table without a file in the source directory is skipped.
            long readsize = 0;
            string strTableType = "agent-loginID";
            // Only the agent-loginID table is loaded here; its file size is the only one added to
            // readsize.
            AgentLoginTable agentData = new AgentLoginTable(m_sConfig);
            if (!worker.CancellationPending)
            {
                rep.SetLabel(string.Format("Loading {0} table ...", strTableType));
                agentData.LoadData(GetSortType(strTableType), GetSortFID(strTableType));
                // An empty agent table ends the run: the table is closed before the exception so
                // its file is released.
                if (agentData.RecordCount == 0)
                {
                    agentData.Close();
                    throw new Exception("There is no relevant data in the agent-loginID object.The report will not be produced.");
                }
                // Update Progress
                FileInfo[] readfiles = directory.GetFiles(Path.GetFileName(strTableType + ".tbl"));
                if (readfiles.Length > 0)
                {
                    readsize += readfiles[0].Length;
                    // Integer arithmetic: with filesize 200 and readsize 100, 55*100/200 is 27, so
                    // progress is 38.
                    worker.ReportProgress(11 + (int)(55L * readsize / filesize));
                }
            }

            m_report.SetWorkSheets(listWorkSheets.Count);

            // worksheetsindex is passed to OpenWorksheet and drives the progress step, and it goes
            // up once per worksheet.
            int worksheetsindex = 0;
            string strType = "hunt-group";
            // currentRow carries over between display rows and worksheets; it goes back to 2 only
            // when a duplicated sheet is started or the missing-skills list is written.
            int currentRow = 2;
            
            // The hunt-group table is needed only to build dicGroup, so it is closed as soon as
            // the skill names are copied out.
            AgentGroupTable groupData = new AgentGroupTable(m_sConfig);
            groupData.LoadData(GetSortType(strType), GetSortFID(strType));
            if (groupData.RecordCount == 0)
            {
                groupData.Close();
                agentData.Close();
                throw new Exception("There is no relevant data in the hunt_group object.The report will not be produced.");
            }
            Dictionary<string, string> dicGroup = new Dictionary<string, string>();
            groupData.GetSkillNames(dicGroup);
            groupData.Close();

            // Collect missing skills for each record found in agent-loginID.tbl
            int iMissingSkills = 0;
            // Grows as each display row is processed, holding four columns per agent whose skill
            // name stayed empty.
            string[,] missingSkillsData = null;

            foreach (string worksheet in listWorkSheets)
            {
                // May be replaced by a duplicated sheet name on overflow, so later writes and
                // sorts in this worksheet go to the new sheet.
                string currWorksheet = worksheet;
                if (!worker.CancellationPending)
                {
                    List<DataRow> lstDisplayData = m_adapter.GetDisplayData(m_detailsData.ReportType, worksheet);
                    rep.SetLabel(string.Format("Populating {0} worksheet ...", worksheet));
                    // Each worksheet may have several FIDs devided in 3 cases:
                    // 1. Multiple FIFs found in the displayfiddata.csv (6) i.e. 007D:018c,04BC:0000
                    // 2. Multiple FIDs according to multifiddata.csv (9) i.e. 018c,04BC
                    // 3. Grouped data using FID Holder according to multifiddata.csv (9) i.e. 016C:0001,0171:FF01 - FF10

                    foreach (DataRow formatTable in lstDisplayData)
                    {
                        // With MultiFIDs "true", each entry is looked up as a FID holder
                        // definition; otherwise each entry is read as hex, so "018c,04BC" gives
                        // 396 and 1212.
                        string[] strFIDs = formatTable["FIDs"].ToString().Split(',');
                        List<int> datafids = new List<int>();
                        List<FidData> lstMultiFids = new List<FidData>();
                        if (formatTable["MultiFIDs"].ToString() == "true")
                        {
                            // Analyze each FID in order to determine if the FID specified is holder
                            for (int i = 0; i < strFIDs.Length; i++)
                            {
                                DataRow dataRow = m_adapter.GetFIDData(m_detailsData.ReportType, worksheet,
                                    formatTable["TableName"].ToString(), strFIDs[i]);
                                // An entry with no FID definition adds no columns and is dropped
                                // silently.
                                if (dataRow != null)
                                {
                                    FidData fidData = new FidData();
                                    fidData.SetFIDs(dataRow["DataFIDs"].ToString());
                                    fidData.SetInstances(dataRow["DataInstances"].ToString());
                                    fidData.IsKey = dataRow["IsKey"].ToString() == "true" ? true : false;
                                    fidData.CheckForEmpty = dataRow["CheckForEmpty"].ToString() == "true" ? true : false;
                                    datafids.AddRange(fidData.AllFids());
                                    lstMultiFids.Add(fidData);
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < strFIDs.Length; i++)
                            {
                                datafids.Add(int.Parse(strFIDs[i],
                                    System.Globalization.NumberStyles.AllowHexSpecifier));
                            }
                        }
                        // When no FIDs come out of the row definition, nothing is written, but the
                        // sort below still runs.
                        if (datafids.Count() > 0)
                        {
                            string[,] data = null;
                            int total = 0;
                            agentData.SetAgentSkillData(datafids, ref data, ref total);

                            // call population routine for this worksheet

                            m_report.OpenWorksheet(worksheetsindex, currWorksheet);
                            if (lstMultiFids.Count() > 0)
                            {
                                // Grouped FID data is reshaped before validation, so the column-0
                                // and column-1 checks below see the reshaped rows.
                                m_report.SetMultiData(lstMultiFids, ref data, ref total);
                            }
                            // Remove data with empty [0,0] or [0,1]
                            int iCount = 0;
                            // Column 0 is the key looked up in dicGroup; a match overwrites column
                            // 1 with the hunt-group skill name.
                            for (int i = 0; i < total; i++)
                            {
                                if (dicGroup.ContainsKey(data[i, 0]))
                                {
                                    data[i, 1] = dicGroup[data[i, 0]];
                                }
                                // iCount counts rows with at least one key column set, which is at
                                // least as many as the complete rows plus the missing-skill rows,
                                // so it is enough room for both arrays below.
                                if (!string.IsNullOrEmpty(data[i, 0]) || !string.IsNullOrEmpty(data[i, 1]))
                                {
                                    iCount++;
                                }
                            }
                            int oldCount = 0;
                            string[,] validData = new string[iCount, datafids.Count()];
                            // Grows the missing-skills store by iCount rows; earlier rows are
                            // copied over using the narrower width, so a change in column count
                            // between display rows keeps what fits.
                            string[,] grownMissing = new string[iMissingSkills + iCount, datafids.Count() - 1];
                            if (missingSkillsData != null)
                            {
                                for (int i = 0; i < iMissingSkills; i++)
                                {
                                    for (int j = 0; j < Math.Min(missingSkillsData.GetLength(1), grownMissing.GetLength(1)); j++)
                                        grownMissing[i, j] = missingSkillsData[i, j];
                                }
                            }
                            missingSkillsData = grownMissing;
                            for (int i = 0; i < total; i++)
                            {
                                // A row with a key but no skill name becomes a missing-skills
                                // entry; a row with no key is dropped; only rows with both are
                                // written to the sheet.
                                if (string.IsNullOrEmpty(data[i, 0]) || string.IsNullOrEmpty(data[i, 1]))
                                {
                                    if (!string.IsNullOrEmpty(data[i, 0]) && string.IsNullOrEmpty(data[i, 1]))
                                    {
                                        // Got data for Missing Skills
                                        missingSkillsData[iMissingSkills, 0] = data[i, 0];
                                        // Column 1 is empty here, so the entry takes columns 0, 2,
                                        // 3 and 4 of the data row. The store is datafids.Count()-1
                                        // wide, so it needs at least four columns.
                                        missingSkillsData[iMissingSkills, 1] = data[i, 2];
                                        missingSkillsData[iMissingSkills, 2] = data[i, 3];
                                        missingSkillsData[iMissingSkills, 3] = data[i, 4];
                                        iMissingSkills++;
                                    }
                                    continue;   // data element [0] empty
                                }
                                // Copies the row into the next free validData slot; oldCount ends
                                // up as the number of complete rows.
                                for (int j = 0; j < datafids.Count(); j++)
                                {
                                    validData[oldCount, j] = data[i, j];
                                }
                                oldCount++;
                            }
                            // Populate the spreadsheet - up to 1,000 records at a time
                            int written = 0;

                            while (written < oldCount)
                            {
                                // Chunks of at most 1,000 rows: 2,500 valid rows are written as
                                // 1,000, 1,000 and 500.
                                int pass = Math.Min(1000, oldCount - written);

                                string[,] chunk = new string[pass, datafids.Count()];
                                for (int i = 0; i < pass; i++)
                                {
                                    for (int j = 0; j < datafids.Count(); j++)
                                        chunk[i, j] = validData[written + i, j];
                                }
                                string cell = $"C{currentRow}";
                                // The returned count is the number of rows the sheet accepted;
                                // fewer than pass means the sheet is full.
                                int currentCount = m_report.PopulateSpreadsheet(currWorksheet, cell, strFIDs.Length, pass, chunk);

                                // Overflow case: sort the full sheet, copy the rows not written
                                // (pass 1000 and currentCount 400 leave 600), duplicate the
                                // worksheet and write those rows from C2.
                                if (currentCount < pass)
                                {
                                    // Need to start new worspace
                                    m_report.MultiSortByColumn(currWorksheet, 3, 5, 6);
                                    string[,] overflowChunk = new string[pass - currentCount, datafids.Count()];
                                    for (int i = currentCount; i < pass; i++)
                                    {
                                        for (int j = 0; j < datafids.Count(); j++)
                                            overflowChunk[i - currentCount, j] = chunk[i, j];
                                    }

                                    currWorksheet = m_report.DuplicatetWorkSheet(worksheet, 3, 2, 4, 65536);
                                    currentRow = 2;
                                    cell = $"C{currentRow}";

                                    int newCount = m_report.PopulateSpreadsheet(currWorksheet, cell, strFIDs.Length, pass - currentCount, overflowChunk);
                                    // Only the rows the new sheet accepted move currentRow
                                    // forward.
                                    currentRow += newCount;
                                }
                                else
                                {
                                    currentRow += pass;
                                } // no new page is needed
                                written += pass;
                            }
                        }
                        // Sorts whichever sheet is current after each display row, including a
                        // duplicated sheet.
                        m_report.MultiSortByColumn(currWorksheet, 3, 5, 6);
                    }
                    // Check missing skills
                    if (worksheet == "Missing Skills" && iMissingSkills > 0 && missingSkillsData != null)
                    {
                        // Writes only when the first collected entry has a key; entries are
                        // written to the current sheet in chunks of 1,000 with four columns, then
                        // sorted.
                        if (!string.IsNullOrEmpty(missingSkillsData[0, 0]))
                        {
                            m_report.OpenWorksheet(-1, currWorksheet);
                            // worksheetsindex is forced to 1 here, and the progress step below
                            // then increments it from that value.
                            worksheetsindex = 1;
                            currentRow = 2;
                            int writtenMissingRows = 0;
                            while (writtenMissingRows < iMissingSkills)
                            {
                                int pass = Math.Min(1000, iMissingSkills - writtenMissingRows);

                                string[,] chunk = new string[pass, 4];
                                for (int i = 0; i < pass; i++)
                                {
                                    for (int j = 0; j < 4; j++)
                                        chunk[i, j] = missingSkillsData[writtenMissingRows + i, j];
                                }

                                string cell = $"C{currentRow}";
                                int currentCount = m_report.PopulateSpreadsheet(currWorksheet, cell, 4, pass, chunk);

                                writtenMissingRows += pass;
                                currentRow += currentCount;
                            }
                            m_report.MultiSortByColumn(currWorksheet, 5, 3, 4);
                        }
                    }
                    // With three worksheets, progress goes 66, 71, 76 before SetDetails reports
                    // 81.
                    worker.ReportProgress(66 + (15 * (worksheetsindex++) / listWorkSheets.Count));
                }
            }
            // The agent table stays open through every worksheet because SetAgentSkillData reads
            // from it for each display row.
            agentData.Close();
            // Display run details
            SetDetails(rep, worker, 81);
        }
    }
}
