/*
 * Builds the vector-scanning report workbook. It loads all listed data tables into a store keyed
 * by name and reports progress by .tbl bytes from 11 to 66. For each display row on a worksheet it
 * reads the row's FIDs from the named table and keeps only records whose third column is route-to,
 * messaging or collect. It writes those records one below another in column C, starting at row 2
 * of each sheet. Once every sheet is written, it closes the tables and passes control to
 * SetDetails at 81.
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
    /// Represents the VectorScanningReportRunner class.
    /// </summary>
    public class VectorScanningReportRunner : ReportRunner
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VectorScanningReportRunner"/> class.
        /// </summary>
        /// <param name="detailsData">detailsData with data of report selections.</param>
        /// <param name="config">config for PVN site being used.</param>
        /// <param name="adapter">Adapter used to build the report.</param>
        public VectorScanningReportRunner(DetailsData detailsData, Config config, ReportHubAdapter adapter)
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
            List<string> tableList = GetTables();
            // workSheetList's count is given to SetWorkSheets before any sheet is opened.
            List<string> workSheetList = this.GetWorkSheets();

            DirectoryInfo configPath = new DirectoryInfo(m_sConfig);
            // Loading advances progress across 55 points, from 11 to 66.
            const int tableProcessingPercentMax = 55;

            // The sizes of the listed .tbl files found in the config folder are totalled here to
            // scale the loading progress.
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
                // Cancellation skips each remaining table but does not exit the loop.
                if (worker.CancellationPending)
                {
                    continue;
                }

                string tableToLoad = tableList[pos];

                rep.SetLabel(string.Format("Loading {0} table ...", tableToLoad));

                PvnTable tableObj = new PvnTable(tableToLoad, m_sConfig);
                // An empty table closes its handle and throws, which ends the report.
                tableObj.LoadData(this.GetSortType(tableToLoad), this.GetSortFID(tableToLoad));
                if (tableObj.RecordCount == 0)
                {
                    tableObj.Close();
                    throw new Exception("There is no relevant data in the vector object." +
                        "The report will not be produced.");
                }

                tableStore.Add(tableToLoad, tableObj);

                FileInfo[] fileInfoArr = configPath.GetFiles(Path.GetFileName(tableToLoad + ".tbl"));
                if (fileInfoArr.Length > 0)
                {
                    processFileSizes += fileInfoArr[0].Length;
                    // Example: with 2000 bytes in total and 500 loaded so far, progress is 11 + 55
                    // * 500 / 2000 = 24.
                    worker.ReportProgress(11 + (int)(((long)tableProcessingPercentMax * processFileSizes) / totalProcessFileSizes));
                }
            }

            m_report.SetWorkSheets(workSheetList.Count);

            int sheetNumber = 0;
            foreach (string workSheetName in workSheetList)
            {
                // Output row on the sheet. It resets to 2 for each worksheet and moves down by the
                // rows each block writes.
                int iRow = 2;
                if (worker.CancellationPending)
                {
                    continue;
                }

                List<DataRow> sheetData = m_adapter.GetDisplayData(m_detailsData.ReportType, workSheetName);

                rep.SetLabel(string.Format("Populating {0} worksheet ...", workSheetName));

                foreach (DataRow row in sheetData)
                {
                    // Throws KeyNotFoundException if the row names a table that was not loaded.
                    PvnTable tableObj = tableStore[row["TableName"].ToString()];

                    string[] fids = row["FIDs"].ToString().Split(new[] { ',' });
                    List<int> allFids = new List<int>();
                    List<FidData> allMultiFids = new List<FidData>();

                    // In multi mode each FIDs entry keys an adapter row whose DataFIDs and
                    // DataInstances expand into several IDs. Keys with no row are ignored.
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
                            // Entries are bare hex, so "0A" gives 10. A 0x prefix or a space makes
                            // int.Parse throw.
                            allFids.Add(int.Parse(fids[pos], NumberStyles.AllowHexSpecifier));
                        }
                    }

                    if (allFids.Count() > 0)
                    {
                        string[,] data = null;
                        string[,] workData = null;
                        // Only records whose third column equals one of these three strings are
                        // written.
                        string[] targetfields = new string[3] { "route-to", "messaging", "collect" };
                        int iRowCount = 0;
                        int iVectorRowLength = 0;

                        // iVectorRowLength receives the number of records read into data.
                        tableObj.SetData(allFids, ref data, ref iVectorRowLength);

                        if (allMultiFids.Count() > 0)
                        {
                            // Multi-FID settings are applied to the raw records before filtering.
                            m_report.SetMultiData(allMultiFids, ref data, ref iVectorRowLength);
                        }

                        m_report.OpenWorksheet(sheetNumber, workSheetName);

                        // The buffer has a row for every record, but only the first iRowCount rows
                        // are filled and written.
                        workData = new string[iVectorRowLength, allFids.Count];
                        for (int j = 0; j < iVectorRowLength; j++)
                        {
                            // CompareTo returning 0 means the strings compare as equal. Records
                            // that match none of the three strings are skipped.
                            if (data[j, 2].CompareTo(targetfields[0]) == 0 || data[j, 2].CompareTo(targetfields[1]) == 0 || data[j, 2].CompareTo(targetfields[2]) == 0)
                            {
                                workData[iRowCount, 0] = data[j, 0];
                                // Column 1 holds the low byte of the third collected FID, so
                                // 0x1234 gives 0x34, which is 52. At least three FIDs are needed
                                // here.
                                workData[iRowCount, 1] = (allFids[2] & 0xFF).ToString();
                                workData[iRowCount, 2] = data[j, 2];
                                workData[iRowCount, 3] = data[j, 3];
                                workData[iRowCount, 4] = data[j, 4];
                                workData[iRowCount, 5] = data[j, 5];
                                iRowCount++;
                            }
                        }

                        // Each block starts in column C at the current output row. For example,
                        // after a first block of 4 rows, the next block starts at C6.
                        string cell = string.Format("C{0}", iRow);
                        m_report.PopulateSpreadsheet(workSheetName, cell, fids.Length, iRowCount, workData);
                        iRow += iRowCount;
                    }
                }

                // Sheet progress uses integer division; with 5 sheets the steps are 66, 69, 72, 75
                // and 78.
                worker.ReportProgress(66 + (15 * sheetNumber++ / workSheetList.Count));
            }

            // close data tables
            foreach (KeyValuePair<string, PvnTable> store in tableStore)
            {
                // The stored tables stay open through all worksheets and are closed here.
                store.Value.Close();
            }

            // This sets the Details section containing the legend and other text
            SetDetails(rep, worker, 81);
        }

        /// <summary>
        /// Returns each distinct ButtonDisplay name for the given values, in first-seen order.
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
