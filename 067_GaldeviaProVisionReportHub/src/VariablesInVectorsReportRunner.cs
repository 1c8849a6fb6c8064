/*
 * Builds the variables-in-vectors report workbook. It loads every listed data table into a store
 * keyed by name and reports progress from 11 to 66 by .tbl bytes loaded. For each worksheet
 * display row it reads the row's FIDs from the named stored table and opens the sheet. It then
 * closes all stored tables, loads the vector table, and writes the values that table produces,
 * with a fixed five columns. Progress then moves toward 81 across sheets before SetDetails, and
 * any empty table aborts the report with an exception.
 */
namespace Galdevia.ProVision.ReportHub
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Galdevia.ProVision.ReportHub.Data;
    using Galdevia.ProVision.ReportHub.Model;

    /// <summary>
    /// Represents the VariablesInVectorsReportRunner class.
    /// </summary>
    public class VariablesInVectorsReportRunner : ReportRunner
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VariablesInVectorsReportRunner"/> class.
        /// </summary>
        /// <param name="detailsData">detailsData with data of report selections.</param>
        /// <param name="config">config for PVN site being used.</param>
        /// <param name="adapter">Adapter used to build the report.</param>
        public VariablesInVectorsReportRunner(DetailsData detailsData, Config config, ReportHubAdapter adapter)
            : base(detailsData, config, adapter)
        {
        }

        /// <summary>
        /// Displays the data.
        /// </summary>
        /// <param name="rep">The reporter.</param>
        /// <param name="worker">The background worker thread.</param>
        public override void DisplayData(Reporter rep, BackgroundWorker worker)
        {
            // The two lists come from the base class; the number of sheet names decides how many
            // worksheets SetWorkSheets prepares.
            List<string> tableList = GetTables();
            List<string> workSheetList = this.GetWorkSheets();

            DirectoryInfo configPath = new DirectoryInfo(m_sConfig);
            // Loading progress runs from 11 to 66, and 55 is the width of that span.
            const int tableProcessingPercentMax = 55;

            // The total of all listed .tbl file sizes is the denominator for the loading progress;
            // tables without a file are left out of both the total and the running sum.
            long totalProcessFileSizes = 0;

            for (int pos = 0; pos < tableList.Count; pos++)
            {
                string tableToLoad = tableList[pos];
                FileInfo[] fileInfoArr = configPath.GetFiles(Path.GetFileName(tableToLoad + ".tbl"));
                if (fileInfoArr.Length > 0)
                {
                    totalProcessFileSizes += fileInfoArr[0].Length;
                }
            }

            long processFileSizes = 0;
            Dictionary<string, PvnTable> tableStore = new Dictionary<string, PvnTable>();

            for (int pos = 0; pos < tableList.Count; pos++)
            {
                // Cancellation skips each remaining table without leaving the loop.
                if (worker.CancellationPending)
                {
                    continue;
                }

                string tableToLoad = tableList[pos];

                // Unlike the VDN runner, every listed table is loaded here, including any named
                // vector.
                rep.SetLabel(string.Format("Loading {0} table ...", tableToLoad));

                PvnTable tableObj = new PvnTable(tableToLoad, m_sConfig);
                // An empty table ends the report: its handle is closed and an exception names the
                // table.
                tableObj.LoadData(this.GetSortType(tableToLoad), this.GetSortFID(tableToLoad));
                if (tableObj.RecordCount == 0)
                {
                    tableObj.Close();
                    throw new Exception(string.Format(
                        "There is no relevant data in the {0} object." +
                        "The report will not be produced.", tableToLoad));
                }

                tableStore.Add(tableToLoad, tableObj);

                FileInfo[] fileInfoArr = configPath.GetFiles(Path.GetFileName(tableToLoad + ".tbl"));
                if (fileInfoArr.Length > 0)
                {
                    processFileSizes += fileInfoArr[0].Length;
                    // Example: after 250 of 500 total bytes the value is 11 + 55 * 250 / 500 = 38.
                    // The product is formed in long before the division.
                    worker.ReportProgress(11 + (int)(((long)tableProcessingPercentMax * processFileSizes) / totalProcessFileSizes));
                }
            }

            m_report.SetWorkSheets(workSheetList.Count);

            int sheetNumber = 0;
            foreach (string workSheetName in workSheetList)
            {
                if (worker.CancellationPending)
                {
                    continue;
                }

                // Each DataRow gives TableName, FIDs, MultiFIDs and Cell for one block on this
                // sheet.
                List<DataRow> sheetData = m_adapter.GetDisplayData(m_detailsData.ReportType, workSheetName);

                rep.SetLabel(string.Format("Populating {0} worksheet ...", workSheetName));

                foreach (DataRow row in sheetData)
                {
                    // Throws KeyNotFoundException if the row names a table that is not in the
                    // store.
                    PvnTable tableObj = tableStore[row["TableName"].ToString()];

                    string[] fids = row["FIDs"].ToString().Split(new[] { ',' });
                    List<int> allFids = new List<int>();
                    List<FidData> allMultiFids = new List<FidData>();

                    // For "true", each FIDs entry is looked up as a key for an adapter row that
                    // expands into several FIDs and instances. A missing row is skipped.
                    if (row["MultiFIDs"].ToString() == "true")
                    {
                        for (int pos = 0; pos < fids.Length; pos++)
                        {
                            DataRow fidRow = m_adapter.GetFIDData(m_detailsData.ReportType, 
                                workSheetName, 
                                row["TableName"].ToString(), 
                                fids[pos]);
                            if (fidRow != null)
                            {
                                FidData fidField = new FidData();
                                fidField.SetFIDs(fidRow["DataFIDs"].ToString());
                                fidField.SetInstances(fidRow["DataInstances"].ToString());
                                fidField.IsKey = fidRow["IsKey"].ToString() == "true";
                                fidField.CheckForEmpty = fidRow["CheckForEmpty"].ToString() == "true";
                                allFids.AddRange(fidField.AllFids());
                                allMultiFids.Add(fidField);
                            }
                        }
                    }
                    else
                    {
                        for (int pos = 0; pos < fids.Length; pos++)
                        {
                            // Each entry is parsed as bare hexadecimal, so "FF" gives 255. Spaces
                            // or a 0x prefix make int.Parse throw.
                            allFids.Add(int.Parse(fids[pos], NumberStyles.AllowHexSpecifier));
                        }
                    }

                    // Only rows with at least one field ID write anything.
                    if (allFids.Count() > 0)
                    {
                        string[,] saData = null;
                        string[,] sVIVData = null;
                        int iRowCount = 0;

                        // Fills saData and sets iRowCount from the stored table's records for the
                        // collected FIDs.
                        tableObj.SetData(allFids, ref saData, ref iRowCount);

                        m_report.OpenWorksheet(sheetNumber, workSheetName);

                        // close data tables first
                        foreach (KeyValuePair<string, PvnTable> store in tableStore)
                        {
                            store.Value.Close();
                        }

                        string tableName = "vector";
                        // The vector table is loaded with its own sort settings from the base
                        // class, and an empty one ends the report.
                        VectorTable vectorObj = new VectorTable(m_sConfig);
                        vectorObj.LoadData(this.GetSortType(tableName), this.GetSortFID(tableName));
                        if (vectorObj.RecordCount == 0)
                        {
                            vectorObj.Close();

                            // close data tables
                            foreach (KeyValuePair<string, PvnTable> store in tableStore)
                            {
                                store.Value.Close();
                            }

                            throw new Exception(string.Format(
                                "There is no relevant data in the {0} object." +
                                "The report will not be produced.", tableName));
                        }

                        // The rows to write come from the vector table alone. sVIVData and
                        // iRowCount are both replaced through the ref arguments.
                        vectorObj.SetVariablesInVectorValues(ref sVIVData, ref iRowCount);
                        vectorObj.Close();

                        if (allMultiFids.Count() > 0)
                        {
                            // When the row used MultiFIDs, the collected FidData settings are
                            // applied to the vector rows, which may change their content and
                            // count.
                            m_report.SetMultiData(allMultiFids, ref sVIVData, ref iRowCount);
                        }

                        // Five is the fixed number of columns written per block, whatever the FIDs
                        // list holds.
                        m_report.PopulateSpreadsheet(
                            workSheetName,
                            row["Cell"].ToString(),
                            5,
                            iRowCount,
                            sVIVData);
                    }
                }

                // The value uses the sheet index before it is incremented. For example, with 3
                // sheets the second sheet gives 66 + 15 * 1 / 3 = 71.
                worker.ReportProgress(66 + (15 * sheetNumber++ / workSheetList.Count));
            }

            // This sets the Details section containing the legend and other text
            SetDetails(rep, worker, 81);
        }

        /// <summary>
        /// Collects the distinct ButtonDisplay names for the given values, keeping the first
        /// occurrence of each.
        /// </summary>
        private List<string> GetWorkSheets(List<string> listValues)
        {
            List<string> sheetList = new List<string>();

            foreach (string value in listValues)
            {
                ButtonDisplay display = ButtonsAdapter.Instance().GetDisplayFromType(value);
                if (!sheetList.Contains(display.Name))
                {
                    sheetList.Add(display.Name);
                }
            }

            return sheetList;
        }
    }
}
