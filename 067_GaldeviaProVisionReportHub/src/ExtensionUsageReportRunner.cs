/*
 * Builds an extension usage spreadsheet from .tbl table files in the directory named by m_sConfig.
 * DisplayData first sums the table file sizes to scale progress, then loads each existing table
 * into a dictionary keyed by table name. For each worksheet, it extracts the FIDs the adapter
 * lists from each loaded table, drops rows whose first column is empty, and writes a readable
 * table heading into the second column. Each block is appended below the earlier blocks on that
 * sheet. The loaded tables are closed at the end, or before a load failure is rethrown, and
 * SetDetails then finishes the report from progress 81.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.ComponentModel;
using System.Reflection;
using Galdevia.ProVision.ReportHub.Data;
using Galdevia.ProVision.ReportHub.Model;
namespace Galdevia.ProVision.ReportHub
{
    /// <summary>
    /// Relies on the base class for m_sConfig, m_report, m_adapter and m_detailsData, and for the
    /// table, worksheet and sort lookups.
    /// </summary>
    public class ExtensionUsageReportRunner : ReportRunner
    {
        #region Constructors
        public ExtensionUsageReportRunner(DetailsData detailsData, Config config, ReportHubAdapter adapter) : 
            base(detailsData, config, adapter)
        {
        }
        #endregion
        
        #region ReportRunner Members
            /// <summary>
            /// Runs under a BackgroundWorker and checks cancellation per table and per worksheet. A
            /// cancelled run skips the remaining work but still closes the loaded tables and calls
            /// SetDetails.
            /// </summary>
            public override void DisplayData(Reporter rep, BackgroundWorker worker) //also gets details
        {

            List<String> tableList = GetTables();
            List<String> worksheetList = GetWorkSheets();
            DirectoryInfo dinfo = new DirectoryInfo(m_sConfig);

            // Holds the total bytes of all existing table files, used as the denominator for load
            // progress.
            long expectedSize = 0;
            //Set up progress reporting.
            for (int i = 0; i < tableList.Count; i++)
            {
                string tblName = tableList[i];
                FileInfo[] fileInfo;
                // GetFiles treats the name as a search pattern. Path.GetFileName drops any
                // directory part of the table name, and only the first match is counted.
                fileInfo = dinfo.GetFiles(Path.GetFileName(tblName + ".tbl"));
                //Don't care about tables that are empty or do not exist. Will be filled with 0s.
                if (fileInfo.Length != 0)
                {
                    expectedSize += fileInfo[0].Length;
                }
            }

            long totalSize = 0;

            // Maps raw table names to the heading written into column 1 of each kept row. Every
            // table that yields rows must be a key here, or the lookup in the row loop throws
            // KeyNotFoundException.
            Dictionary<string, string> dictTableHeadingTranslation = new Dictionary<string, string>();
            dictTableHeadingTranslation.Add("agent-loginID", "Agent LoginID");
            dictTableHeadingTranslation.Add("announcement", "Announcement");
            dictTableHeadingTranslation.Add("attendant", "Attendant");
            dictTableHeadingTranslation.Add("cti-link", "CTI Link");
            dictTableHeadingTranslation.Add("data-module", "Data Module");
            dictTableHeadingTranslation.Add("hunt-group", "Hunt Group");
            dictTableHeadingTranslation.Add("listed-directory-numbers", "Listed Directory Numbers");
            dictTableHeadingTranslation.Add("pri-endpoint", "PRI Endpoint");
            dictTableHeadingTranslation.Add("remote-access", "Remote Access");
            dictTableHeadingTranslation.Add("signaling-group", "Administered NCA TSC Assignment");
            dictTableHeadingTranslation.Add("station", "Station");
            dictTableHeadingTranslation.Add("system-parameters features", "System Parameters Features");
            dictTableHeadingTranslation.Add("system-parameters maintenance", "System Parameters Maintenance");
            dictTableHeadingTranslation.Add("telecommuting-access", "Telecommuting Access");
            dictTableHeadingTranslation.Add("term-ext-group", "Terminating Extension Group");
            dictTableHeadingTranslation.Add("vdn", "VDN");

            // Holds only tables whose file exists, so worksheet rows naming any other table are
            // skipped.
            Dictionary<string, PvnTable> tablesParsed = new Dictionary<string, PvnTable>();

            for (int i = 0; i < tableList.Count; i++)
            {
                if (!worker.CancellationPending)
                {
                    string tblName = tableList[i];
                    rep.SetLabel(String.Format("Loading {0} table ...", tblName));
                    FileInfo[] fileInfo;
                    fileInfo = dinfo.GetFiles(Path.GetFileName(tblName + ".tbl"));
                    //Don't care about tables that are empty or do not exist. Will be filled with 0s.
                    if (fileInfo.Length != 0)
                    {
                        PvnTable tbl = new PvnTable(tblName, m_sConfig);
                        try
                        {
                            // The sort type and sort FID come from base-class lookups on the table
                            // name.
                            tbl.LoadData(GetSortType(tblName), GetSortFID(tblName));
                        }
                        catch (Exception ex)
                        {
                            // On a load failure, the tables already added to the dictionary are
                            // closed before the exception is rethrown.
                            foreach(KeyValuePair<string, PvnTable> item in tablesParsed) 
                            {
                                item.Value.Close();
                            }
                            throw ex; 
                        }
                        tablesParsed.Add(tblName, tbl);
                        //Update progress.
                        if (fileInfo.Length != 0)
                        {
                            totalSize += fileInfo[0].Length;

                            // Load progress spans 11 to 66. For example, with expectedSize 1000
                            // and 400 bytes loaded, 55*400/1000 = 22, which reports 33. The
                            // product is computed as a long before the cast, and a zero
                            // expectedSize reports 11.
                            worker.ReportProgress(11 + (expectedSize > 0 ? (int)(55 * totalSize / expectedSize) : 0));
                        }
                    }
                }
            }

            #region ..:: Creating Worksheet ::..
            
            //Tell the spreadsheet how many sheets it will contain.
            m_report.SetWorkSheets(worksheetList.Count);
            // iFieldRow is reset for each worksheet, so each block is written below all rows
            // written before it on that sheet, starting at row 2.
            int iSheetNum = 0;
            int iFieldRow = 2;


            // Sheet progress uses the index before it is incremented and spans 66 to 81. With 3
            // sheets it reports 66, 71 and 76.
            foreach (String worksheetName in worksheetList)
            {
                if (!worker.CancellationPending)
                {                
                    iFieldRow = 2;
                    //Get the fields needed.
                    List<DataRow> fields = m_adapter.GetDisplayData(m_detailsData.ReportType, worksheetName);
                    rep.SetLabel(String.Format("Populating {0} worksheet ...", worksheetName));
                    foreach (DataRow row in fields)
                    {
                        PvnTable tbl;
                        if (tablesParsed.TryGetValue(row["TableName"].ToString(), out tbl)) 
                        {
                            tbl = tablesParsed[row["TableName"].ToString()];
                            //The fields.
                            String[] sFidsSplit = row["FIDs"].ToString().Split(',');

                            //Based on whether we're using multi-FIDs or not, get the actual fields
                            List<int> fidsToGet = new List<int>();
                            List<FidData> listFidData = new List<FidData>();
                            // Only the exact lowercase string "true" selects multi-FID mode. In
                            // that mode, each FID entry is looked up for its data FIDs, instances
                            // and key and empty flags, and entries with no match are skipped.
                            if (row["MultiFIDs"].ToString() == "true")
                            {
                                for (int j = 0; j < sFidsSplit.Length; j++)
                                {
                                    DataRow drFIDs = m_adapter.GetFIDData(m_detailsData.ReportType, worksheetName,
                                        row["TableName"].ToString(), sFidsSplit[j]);
                                    if (drFIDs != null)
                                    {
                                        FidData fData = new FidData();
                                        fData.SetFIDs(drFIDs["DataFIDs"].ToString());
                                        fData.SetInstances(drFIDs["DataInstances"].ToString());
                                        fData.IsKey = drFIDs["IsKey"].ToString() == "true";
                                        fData.CheckForEmpty = drFIDs["CheckForEmpty"].ToString() == "true";
                                        // All FIDs of each FidData join the plain list so that
                                        // SetData extracts them as well. listFidData is kept for
                                        // SetMultiData.
                                        fidsToGet.AddRange(fData.AllFids());
                                        listFidData.Add(fData);
                                    }
                                }
                            }
                            else
                            {
                                for (int j = 0; j < sFidsSplit.Length; j++)
                                {
                                    // FIDs are hexadecimal without a 0x prefix, so "1A" becomes
                                    // 26. A non-hex entry throws FormatException.
                                    fidsToGet.Add(int.Parse(sFidsSplit[j], System.Globalization.NumberStyles.AllowHexSpecifier));
                                }
                            }

                            //Don't write out FIDs if there are none.
                            if (fidsToGet.Count() > 0)
                            {
                                string[,] dataArray = null;
                                int iNumRows = 0;
                                    int iDataOffset = 0;
                                //Get the data based on the FIDs
                                String tableName = row["TableName"].ToString();

                                //Remove all rows that whose first cell where the QTY column is empty
                                tbl.SetData(fidsToGet, ref dataArray, ref iNumRows);
                                // Compacts the kept rows to the top in place. For example, with
                                // rows A, empty, B: A stays at 0, the empty row only has column 1
                                // cleared, B is copied to row 1, and iNumRows becomes 2.
                                for (int i = 0; i < iNumRows; i++)
                                {
                                    if (dataArray[i, 0].Length != 0 && dataArray[i, 0] != "")
                                    {
                                        dataArray[i, 1] = dictTableHeadingTranslation[tableName];
                                        // The copy is skipped while no row has been dropped yet,
                                        // because source and target are then the same row.
                                        for (int c = 0; iDataOffset != i && c < dataArray.GetLength(1); c++)
                                            dataArray[iDataOffset, c] = dataArray[i, c];
                                        iDataOffset++;
                                    }
                                    else
                                    {
                                        dataArray[i, 1] = "";
                                    }
                                }
                                iNumRows = iDataOffset;

                                //Open the worksheet.  This means subsequent operations are performed on this worksheet
                                m_report.OpenWorksheet(iSheetNum, worksheetName);

                                //Get the additional data and add to the data array
                                if (listFidData.Count() > 0)
                                {
                                    // Both dataArray and iNumRows are passed by ref, so
                                    // SetMultiData can replace the array and change the row count
                                    // used below.
                                    m_report.SetMultiData(listFidData, ref dataArray, ref iNumRows);
                                }

                                //Don't write out worksheet if there are no entries (other than column headers).
                                if (iNumRows != 0)
                                {
                                    //Populate the spreadsheet.  Each MakingSpreadsheet class isn't aware that the data is in an array.
                                    //Stick the data array into the worksheets.  This has to be 'relayed' through the base class.
                                    string startCell = String.Format("C{0}", iFieldRow);
                                    // Blocks stack downward from column C. With iFieldRow 2 and 5
                                    // rows, the next block on this sheet starts at C7. The column
                                    // count passed is the number of FID entries in the row, not
                                    // the array width.
                                    m_report.PopulateSpreadsheet(worksheetName, startCell, sFidsSplit.Length, iNumRows, dataArray);
                                    iFieldRow += iNumRows;
                                }
                                                                
                            }
                        }
                    }
                    //Update progress.
                    worker.ReportProgress(66 + 15 * iSheetNum++ / worksheetList.Count);
                }
            }
            // Tables are closed only after all worksheets are written, because one loaded table
            // can feed rows on several worksheets.
            foreach (KeyValuePair<string, PvnTable> item in tablesParsed)
            {
                item.Value.Close();
            }
            
            // SetDetails continues progress from 81.
            SetDetails(rep, worker, 81);
            #endregion
        }
        #endregion

        /// <summary>
        /// Maps each value to its ButtonDisplay name through the ButtonsAdapter instance. Returns
        /// the names in first-seen order, without duplicates.
        /// </summary>
        private List<string> GetWorkSheets(List<string> listValues) 
        {
            List<string> newList = new List<string>();
            ButtonDisplay bd;
            foreach (string value in listValues) 
            {
                bd = ButtonsAdapter.Instance().GetDisplayFromType(value);
                if (!newList.Contains(bd.Name))
                {
                    newList.Add(bd.Name);
                }
            }
            return newList;
        }
    }
}
