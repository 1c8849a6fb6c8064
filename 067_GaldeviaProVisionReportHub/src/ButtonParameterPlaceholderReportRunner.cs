/*
 * Builds the button parameter placeholder workbook from table files in the m_sConfig directory.
 * DisplayData loads every configured table into a dictionary keyed by type, reporting progress by
 * file size. For each display row with FIDs, it reads that table's columns and reshapes grouped
 * FIDs. It then closes the loaded tables and loads the model table, which supplies the rows
 * actually written. Those rows go into the worksheet four columns wide at the configured cell. The
 * private GetWorkSheets maps table types to distinct button display names.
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
    /// Subclass of ReportRunner class for Button Parameter Placeholder report
    /// </summary>
    public class ButtonParameterPlaceholderReportRunner : ReportRunner
    {
        public ButtonParameterPlaceholderReportRunner(DetailsData detailsData, Config config, ReportHubAdapter adapter)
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
            List<string> listTableTypes = GetTables();
            List<string> listWorkSheets = GetWorkSheets();

            // Check if all the files are created
            long filesize = 0;
            // Tables whose .tbl file is absent add nothing to filesize; the percentages are
            // computed only from files that exist.
            DirectoryInfo directory = new DirectoryInfo(m_sConfig);
            for (int i = 0; i < listTableTypes.Count; i++)
            {
                string type = listTableTypes[i];
                FileInfo[] files = directory.GetFiles(Path.GetFileName(type + ".tbl"));
                if (files.Length > 0)
                {
                    filesize += files[0].Length;
                }
            }
            long readsize = 0;
            Dictionary<string, PvnTable> lstLoadedTables = new Dictionary<string, PvnTable>();
            // Unlike the vector runner, no type is excluded here; the model table is also opened
            // separately through ModelTable.
            for (int i = 0; i < listTableTypes.Count; i++)
            {
                if (!worker.CancellationPending)
                {
                    string type = listTableTypes[i];
                    rep.SetLabel(string.Format("Loading {0} table ...", type));
                    PvnTable table = new PvnTable(type, m_sConfig);
                    table.LoadData(GetSortType(type), GetSortFID(type));
                    // An empty table stops the report; that table is closed before the exception.
                    if (table.RecordCount == 0)
                    {
                        table.Close();
                        throw new Exception(
                            string.Format(
                                "There is no relevant data in the {0} object.The report will not be produced.",
                                type));
                    }
                    // Keyed by table type; Dictionary.Add throws if the same type is listed twice.
                    lstLoadedTables.Add(type, table);
                    // Update Progress
                    FileInfo[] files = directory.GetFiles(Path.GetFileName(type + ".tbl"));
                    if (files.Length > 0)
                    {
                        readsize += files[0].Length;
                        // Maps bytes read onto 11 to 66; with filesize 400 and readsize 100 this
                        // is 11 + 13 = 24.
                        worker.ReportProgress(11 + (int) (55L*readsize/filesize));
                    }
                }
            }
            m_report.SetWorkSheets(listWorkSheets.Count);

            int worksheetsindex = 0;

            foreach (string worksheet in listWorkSheets)
            {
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
                        // TableName must name a loaded table; a missing key makes the indexer
                        // throw.
                        PvnTable table = lstLoadedTables[formatTable["TableName"].ToString()];
                        string[] strFIDs = formatTable["FIDs"].ToString().Split(',');
                        List<int> datafids = new List<int>();
                        List<FidData> lstMultiFids = new List<FidData>();
                        // MultiFIDs "true" resolves each entry to a FID holder definition;
                        // otherwise each entry is parsed as hex, so "018c" is 396.
                        if (formatTable["MultiFIDs"].ToString() == "true")
                        {
                            // Analyze each FID in order to determine if the FID specified is holder
                            for (int i = 0; i < strFIDs.Length; i++)
                            {
                                DataRow dataRow = m_adapter.GetFIDData(m_detailsData.ReportType, worksheet,
                                    formatTable["TableName"].ToString(), strFIDs[i]);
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
                        if (datafids.Count() > 0)
                        {
                            string[,] data = null;
                            string[,] data1 = null;
                            int total = 0;
                            // Fills data and total from the named table; SetMultiData then
                            // reshapes them when grouped FIDs are defined.
                            table.SetData(datafids, ref data, ref total);
                            if (lstMultiFids.Count() > 0)
                            {
                                m_report.SetMultiData(lstMultiFids, ref data, ref total);
                            }
                            // call population routine for this worksheet
                            m_report.OpenWorksheet(worksheetsindex, worksheet);
                            // Every loaded table is closed here, before the model table is opened;
                            // the empty-model path below closes them again before throwing.
                            foreach (KeyValuePair<string, PvnTable> entry in lstLoadedTables)
                            {
                                entry.Value.Close();
                            }

                            string modelType = "model";
                            ModelTable modelData = new ModelTable(m_sConfig);
                            // The model table is loaded and closed again for each display row that
                            // has FIDs.
                            modelData.LoadData(GetSortType(modelType), GetSortFID(modelType));
                            if (modelData.RecordCount == 0)
                            {
                                modelData.Close();
                                foreach (KeyValuePair<string, PvnTable> entry in lstLoadedTables)
                                {
                                    entry.Value.Close();
                                }
                                throw new Exception(
                                    string.Format(
                                        "There is no relevant data in the {0} object.The report will not be produced.",
                                        modelType));
                            }

                            // Fills data1 and overwrites total from the model table, so the row
                            // count written comes from the model data.
                            modelData.SetButtonPlaceholderValues(ref data1, ref total);
                            modelData.Close();

                            // Writes total rows of data1, four columns wide, starting at the
                            // display row's configured cell.
                            m_report.PopulateSpreadsheet(worksheet, formatTable["Cell"].ToString(), 4, total, data1);
                        }
                    }
                    // Worksheet progress covers 66 to 81: with three worksheets it reports 66, 71
                    // and 76.
                    worker.ReportProgress(66 + (15*(worksheetsindex++)/listWorkSheets.Count));
                }
            }
            // Display run details
            SetDetails(rep, worker, 81);
        }

        /// <summary>
        /// Collects each type's button display name once, in the order first seen, using the shared
        /// ButtonsAdapter instance.
        /// </summary>
        private List<string> GetWorkSheets(List<string> listValues)
        {
            List<string> lstTables = new List<string>();
            foreach (string strType in listValues)
            {
                ButtonDisplay buttonDisplay = ButtonsAdapter.Instance().GetDisplayFromType(strType);
                if (!lstTables.Contains(buttonDisplay.Name))
                {
                    lstTables.Add(buttonDisplay.Name);
                }
            }
            return lstTables;
        }
    }
}
