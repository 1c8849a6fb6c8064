/*
 * Builds the VDN-by-vector report workbook in three phases. First it loads every listed data table
 * except vdn into a store keyed by table name. Next, for each worksheet, it turns each display
 * row's FID list into field data from the matching stored table, maps that data through a newly
 * loaded VdnTable, and writes the result at the row's cell. Finally it closes the stored tables
 * and calls SetDetails. Progress rises from 11 to 66 by .tbl bytes loaded, then toward 81 across
 * worksheets, and a table with no records stops the report with an exception.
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
    /// Represents the VDNByVectorReportRunner class.
    /// </summary>
    public class VDNByVectorReportRunner : ReportRunner
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VDNByVectorReportRunner"/> class.
        /// </summary>
        /// <param name="detailsData">detailsData with data of report selections.</param>
        /// <param name="config">config for PVN site being used.</param>
        /// <param name="adapter">Adapter used to build the report.</param>
        public VDNByVectorReportRunner(DetailsData detailsData, Config config, ReportHubAdapter adapter)
            : base(detailsData, config, adapter)
        {}

        /// <summary>
        /// Displays the data.
        /// </summary>
        /// <param name="rep">The reporter.</param>
        /// <param name="worker">The background worker thread.</param>
        public override void DisplayData(Reporter rep, BackgroundWorker worker)
        {
            // tableList names the tables to load, and workSheetList names the sheets to fill; its
            // count is passed to SetWorkSheets below.
            List<string> tableList = GetTables();
            List<string> workSheetList = this.GetWorkSheets();

            DirectoryInfo configPath = new DirectoryInfo(m_sConfig);
            // Share of the progress bar given to table loading, so that loading moves progress
            // from 11 up to 11 + 55 = 66.
            const int tableProcessingPercentMax = 55;

            // The first pass adds up the sizes of the listed tables' .tbl files in the config
            // folder so the second pass can report progress as a byte ratio; a table with no file
            // adds nothing.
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
                // On cancellation the loop keeps running but skips each remaining table, and the
                // tables already loaded stay in the store.
                if (worker.CancellationPending)
                {
                    continue;
                }

                string tableToLoad = tableList[pos];

                // The vdn table is not put in the store; it is opened separately as a VdnTable for
                // each display row below.
                if (tableToLoad.CompareTo("vdn") == 0)
                {
                    continue;
                }

                rep.SetLabel(string.Format("Loading {0} table ...", tableToLoad));

                PvnTable tableObj = new PvnTable(tableToLoad, m_sConfig);
                // Loads records with the sort type and sort FID the base class gives for this
                // table. An empty table closes its handle and stops the whole report.
                tableObj.LoadData(this.GetSortType(tableToLoad), this.GetSortFID(tableToLoad));
                if (tableObj.RecordCount == 0)
                {
                    tableObj.Close();
                    throw new Exception(string.Format(
                        "There is no relevant data in the {0} object." +
                        "The report will not be produced.", tableToLoad));
                }

                // Add throws if tableList names the same table twice.
                tableStore.Add(tableToLoad, tableObj);

                FileInfo[] fileInfoArr = configPath.GetFiles(Path.GetFileName(tableToLoad + ".tbl"));
                if (fileInfoArr.Length > 0)
                {
                    processFileSizes += fileInfoArr[0].Length;
                    // The multiply is done in long before the divide. Example: with 1000 bytes in
                    // total and a first table of 400 bytes, progress is 11 + 55 * 400 / 1000 = 33.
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

                // Each DataRow describes one block to write: TableName picks a loaded table, FIDs
                // lists field IDs, MultiFIDs chooses how they are read, and Cell is where the
                // block goes.
                List<DataRow> sheetData = m_adapter.GetDisplayData(m_detailsData.ReportType, workSheetName);

                rep.SetLabel(string.Format("Populating {0} worksheet ...", workSheetName));

                foreach (DataRow row in sheetData)
                {
                    // The indexer throws KeyNotFoundException for a table that was not loaded,
                    // which includes vdn and any table skipped after cancellation.
                    PvnTable tableObj = tableStore[row["TableName"].ToString()];

                    string[] fids = row["FIDs"].ToString().Split(new[] { ',' });
                    List<int> allFids = new List<int>();
                    List<FidData> allMultiFids = new List<FidData>();

                    // In multi mode each FIDs entry is a key for another adapter row whose
                    // DataFIDs and DataInstances expand into several field IDs. Entries with no
                    // row are dropped, and the FidData objects are kept for SetMultiData.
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
                            // Plain entries are bare hex digits, so "1A" gives 26.
                            // AllowHexSpecifier accepts no 0x prefix and no spaces, so "1A, 2B"
                            // fails on " 2B".
                            allFids.Add(int.Parse(fids[pos], NumberStyles.AllowHexSpecifier));
                        }
                    }

                    // A row whose FIDs produce no IDs writes nothing.
                    if (allFids.Count() > 0)
                    {
                        string[,] saData = null;
                        string[,] sVDNData = null;
                        int iRowCount = 0;

                        // Fills saData with the selected fields and sets iRowCount to the number
                        // of records read.
                        tableObj.SetData(allFids, ref saData, ref iRowCount);

                        m_report.OpenWorksheet(sheetNumber, workSheetName);

                        string tableName = "vdn";
                        // A fresh VdnTable is loaded and closed for each display row. If it is
                        // empty, every stored table is closed before the exception is thrown.
                        VdnTable vdnObj = new VdnTable(m_sConfig);
                        vdnObj.LoadData(this.GetSortType(tableName), this.GetSortFID(tableName));
                        if (vdnObj.RecordCount == 0)
                        {
                            vdnObj.Close();

                            // close data tables
                            foreach (KeyValuePair<string, PvnTable> store in tableStore)
                            {
                                store.Value.Close();
                            }

                            throw new Exception(string.Format(
                                "There is no relevant data in the {0} object." +
                                "The report will not be produced.", tableName));
                        }

                        // Maps saData, whose width is allFids.Count, into sVDNData. All three
                        // values are passed by reference, so the row count used for writing is
                        // whatever SetVDNs leaves.
                        vdnObj.SetVDNs(allFids.Count, ref saData, ref sVDNData, ref iRowCount);
                        vdnObj.Close();

                        if (allMultiFids.Count() > 0)
                        {
                            // Multi-FID rows get a further pass that applies the FidData settings
                            // to the mapped rows and may change both sVDNData and iRowCount.
                            m_report.SetMultiData(allMultiFids, ref sVDNData, ref iRowCount);
                        }

                        // The column count is the number of entries in the row's FIDs field, not
                        // the expanded allFids count.
                        m_report.PopulateSpreadsheet(
                            workSheetName,
                            row["Cell"].ToString(),
                            fids.Length,
                            iRowCount,
                            sVDNData);
                    }
                }

                // The post-increment uses the sheet's index before counting it. With 4 sheets the
                // integer results are 66, 69, 73 and 77, all below the 81 that SetDetails starts
                // from.
                worker.ReportProgress(66 + (15 * sheetNumber++ / workSheetList.Count));
            }

            // close data tables
            foreach (KeyValuePair<string, PvnTable> store in tableStore)
            {
                // On the normal path the stored tables are closed only here, after every worksheet
                // is written.
                store.Value.Close();
            }

            // This sets the Details section containing the legend and other text
            SetDetails(rep, worker, 81);
        }

        /// <summary>
        /// Maps each value to its ButtonDisplay and keeps each display name once, in first-seen
        /// order, so values that share a display produce one sheet.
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
