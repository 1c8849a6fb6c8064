/*
 * Imports a Report Hub Excel export of dial plan or call type analysis into a table file through
 * late-bound Excel COM automation. Run picks the sheet, headers and field-id layout for the import
 * type, then loads the existing table, opens Excel, checks the header row, and reads data rows in
 * chunks into m_data, grouped by location. ProcessData turns each location into one
 * PVN.TableRecord whose rows map to field ids by instance block. SaveRecords merges these into the
 * loaded table by location key before it is saved and Excel is closed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using PVN;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.PVNExcelImporter.Model
{
    public class ExcelImporter
    {
        #region ====== Member variables ======

        #region General

        private const string DIALPLAN_ANALYSIS_WORKSHEET = "dialplan analysis";
        private const string CALLTYPE_ANALYSIS_WORKSHEET = "calltype analysis";
        /// <summary>
        /// Field id under which each record stores its location key; RecordExists matches old and
        /// new records on it.
        /// </summary>
        private const int DIALPLAN_LOCATION_KEY_FID	= 1996553984;
        private const int CALLTYPE_LOCATION_KEY_FID	= 1963065088;
        /// <summary>
        /// GetData reads rows iStart..iStart+ROWS_AT_ONCE per Range call, so each chunk holds up to
        /// 334 rows.
        /// </summary>
        private const int ROWS_AT_ONCE = 333;
        private const string FIRST_COLUMN = "A";
        /// <summary>
        /// Each processed record gets MARK_TO_SEND in this field.
        /// </summary>
        private const int GENERATED_FID = 1;        // FID_GENERATED
        private const string MARK_TO_SEND = "n";

        /// <summary>
        /// Run treats any value other than CalltypeAnalysis, Undefined included, as a dial plan
        /// import.
        /// </summary>
        public enum IMPORT_TYPE
        {
            DialplanAnalysis,
            CalltypeAnalysis,
            Undefined
        }

        #endregion

        #region ==== Basic variables ====

        /// <summary>
        /// Late-bound Excel COM objects: InitializeExcel and GetWorksheet set them, and CloseExcel
        /// releases and clears them.
        /// </summary>
        private Object m_exc = null;
        private Object m_objBooks = null;
        private Object m_objBook = null;
        private Object m_objSheets = null;
        private Object m_objTableSheet = null; // Excel.Worksheet

        #endregion

        #region ==== Dialplan / Calltype ====

        /// <summary>
        /// The layout fields below are set by Run from the import type before any sheet access.
        /// </summary>
        private string m_sWorkSheetName;
        private string[] m_sHeaders;
        private int m_iKeyFid;
        /// <summary>
        /// Base field ids indexed [data column, instance block]; GetFid adds the row offset within
        /// the block.
        /// </summary>
        private int[,] m_dataFids;
        /// <summary>
        /// Number of rows in each instance block; their sum is the per-location row limit.
        /// </summary>
        private int[] m_instanceCnt;
        /// <summary>
        /// Filled by SaveRecords.
        /// </summary>
        private int m_iChangedCnt;
        private int m_iAddedCnt;
        private int m_iNotChangedCnt;
        /// <summary>
        /// One record per location, built by ProcessData.
        /// </summary>
        private List<PVN.TableRecord> m_records = new List<PVN.TableRecord>();
        /// <summary>
        /// Location → rows in sheet order, each row holding every cell after the Location column.
        /// </summary>
        private Dictionary<string, List<string[]>> m_data = new Dictionary<string, List<string[]>>();

        private static string[] DIALPLAN_ANALYSIS_HEADERS = new string[] { "Location", "Dialed String", "Total Length", "Call Type" };
        private static string[] CALLTYPE_ANALYSIS_HEADERS = new string[] { "Location", "Dialed String", "Min", "Max", "Delete 1", "Insert 1", "Type 1",
                                                                                                                        "Delete 2", "Insert 2", "Type 2",
                                                                                                                        "Delete 3", "Insert 3", "Type 3",
                                                                                                                        "Delete 4", "Insert 4", "Type 4" };

        /// <summary>
        /// Sum is 540 rows per location, split into four blocks of 120 and one of 60.
        /// </summary>
        private static int[] DIALPLAN_DATA_FIDS_INST_CNT = new int[] { 120, 120, 120, 120, 60 };
        private static int[,] DIALPLAN_DATA_FIDS = new int[,] { {1812004609, 1879113473, 1879179009, 1879244545,  1879310081}, // location fid_dp_susid
                                                               {-331809023 , -267190527 , -267124991 , -267059455 , -266993919},  // dialed string fid_dp_string
                                                               {1812135681, 1879375617, 1879441153, 1879506689,  1879572225} }; // total len fid_dp_total_len

        /// <summary>
        /// A single block, so a call type location allows at most 32 rows.
        /// </summary>
        private static int[] CALLTYPE_DATA_FIDS_INST_CNT = new int[] { 32 };
        private static int[,] CALLTYPE_DATA_FIDS = new int[,] { {1963130625},  // location fid_ctype_susid
                                                                {-2139029759}, // dialed string fid_ctype_string
                                                                {-2138964223}, // min fid_ctype_min
                                                                {1963196161},  // max fid_ctype_max
                                                                {1963458305},
                                                                {1963720449},
                                                                {1963261697},
                                                                {1963523841},
                                                                {1963785985},
                                                                {1963327233},
                                                                {1963589377},
                                                                {1963851521},
                                                                {1963392769},
                                                                {1963654913},
                                                                {1963917057} };

        #endregion

        #endregion

        #region ====== Properties ======

        public int ChangedCnt
        {
            get { return m_iChangedCnt; }
        }

        public int AddedCnt
        {
            get { return m_iAddedCnt; }
        }

        public int NotChangedCnt
        {
            get { return m_iNotChangedCnt;  }
        }

        #endregion

        #region ====== Methods ======

        #region Public

        /// <summary>
        /// Called on a background worker; progress goes to worker, status text to rep, and errors
        /// surface as exceptions with user-facing messages. Cancellation is checked only once,
        /// after the table loads and before Excel starts. Excel is closed here only when every step
        /// succeeds.
        /// </summary>
        public void Run(Reporter rep, System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e)
        {
            // set Dial Plan or Call Type
            if (rep.GetImportType() == IMPORT_TYPE.CalltypeAnalysis)
            {
                m_sWorkSheetName = CALLTYPE_ANALYSIS_WORKSHEET;
                m_sHeaders = CALLTYPE_ANALYSIS_HEADERS;
                m_iKeyFid = CALLTYPE_LOCATION_KEY_FID;
                m_instanceCnt = CALLTYPE_DATA_FIDS_INST_CNT;
                m_dataFids = CALLTYPE_DATA_FIDS;
            }
            else
            {
                m_sWorkSheetName = DIALPLAN_ANALYSIS_WORKSHEET;
                m_sHeaders = DIALPLAN_ANALYSIS_HEADERS;
                m_iKeyFid = DIALPLAN_LOCATION_KEY_FID;
                m_instanceCnt = DIALPLAN_DATA_FIDS_INST_CNT;
                m_dataFids = DIALPLAN_DATA_FIDS;
            }

            // read current data
            Common.CommonModel.TableRecords records = new Common.CommonModel.TableRecords();
            // With no table file the records stay empty, so every location is counted as added.
            if (System.IO.File.Exists(rep.GetTable()))
            {
                rep.SetLabel("Loading existing table data ...");
                records.Load(rep.GetTable());
            }
            worker.ReportProgress(20);
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            // init excel
            rep.SetLabel("Initializing Excel ...");
            InitializeExcel(rep.GetExcelFile());
            worker.ReportProgress(40);

            rep.SetLabel("Validating Excel ...");
            try
            {
                // Sheets.Item throws when no sheet has this name; the catch turns that into a
                // wrong-file message.
                GetWorksheet();
            }
            catch (Exception)
            {
                throw new Exception(string.Format("Error finding Excel Worksheet \"{0}\".\n\nAre you trying to import from the incorrect Excel file?\nThe Excel file has to be in the format created by Report Hub.", m_sWorkSheetName));
            }
            worker.ReportProgress(60);

            // check table headers
            if (!CheckHeader())
            {
                throw new Exception(string.Format("Incorrect format.\n\nAre you trying to import from the incorrect Excel file?\nThe Excel file has to be in the format created by Report Hub.", m_sWorkSheetName));
            }
            rep.SetLabel("Reading data from Excel ...");
            GetData();
            worker.ReportProgress(70);

            // Rows with an empty location are never stored, so a sheet with only a header row ends
            // here.
            if (m_data.Count == 0)
            {
                throw new Exception("Excel file is empty.\n\nAre you trying to import from the wrong Excel file?");
            }

            rep.SetLabel("Processing data ...");
            ProcessData();
            worker.ReportProgress(80);

            rep.SetLabel("Changing data ...");
            SaveRecords(records);
            worker.ReportProgress(85);

            rep.SetLabel("Saving data ...");
            records.Save(rep.GetTable());
            worker.ReportProgress(90);

            rep.SetLabel("Closing Excel ...");
            CloseExcel();

            worker.ReportProgress(100);
        }

        /// <summary>
        /// Releases the COM objects from sheet to application, the reverse of the order they were
        /// obtained, and returns at once when Excel was never started. The workbook is closed with
        /// SaveChanges false so the source file is never written back, and errors from that Close
        /// call are swallowed. The method then blocks for one second before returning.
        /// </summary>
        public void CloseExcel()
        {
            if (m_exc == null)
            {
                return;
            }

            if (m_objTableSheet != null)
            {
                RealeaseCOM(m_objTableSheet);
                m_objTableSheet = null;
            }

            if (m_objSheets != null)
            {
                RealeaseCOM(m_objSheets);
                m_objSheets = null;
            }

            if (m_objBook != null)
            {
                try
                {
                    Object[] args = new Object[] { false, System.Reflection.Missing.Value, System.Reflection.Missing.Value };
                    m_objBook.GetType().InvokeMember("Close", System.Reflection.BindingFlags.InvokeMethod, null, m_objBook, args);
                }
                catch
                {
                }
                RealeaseCOM(m_objBook);
                m_objBook = null;
            }

            if (m_objBooks != null)
            {
                RealeaseCOM(m_objBooks);
                m_objBooks = null;
            }

            if (m_exc != null)
            {
                m_exc.GetType().InvokeMember("Quit", System.Reflection.BindingFlags.InvokeMethod, null, m_exc, null);
                RealeaseCOM(m_exc);
                m_exc = null;
            }

            System.Threading.Thread.Sleep(1000);
        }
        #endregion

        #region Private

        /// <summary>
        /// Requires InitializeExcel to have set m_objSheets.
        /// </summary>
        private void GetWorksheet()
        {
            Object[] args = new Object[1];
            args[0] = m_sWorkSheetName;
            m_objTableSheet = m_objSheets.GetType().InvokeMember("Item", System.Reflection.BindingFlags.GetProperty, null, m_objSheets, args);
        }

        // get Excel ready
        private void InitializeExcel(string sExcelFile)
        {
            try
            {
                //Create excel objects
                m_exc = Microsoft.VisualBasic.Interaction.CreateObject("Excel.Application"); // excel
                if (m_exc == null)
                {
                    //Could not start excel e.g. it is not installed
                    throw new Exception("Excel could not be started");
                }
                else
                {
                    m_objBooks = m_exc.GetType().InvokeMember("Workbooks", System.Reflection.BindingFlags.GetProperty,
                      null, m_exc, null);
                    Object[] args = new Object[1];                  

                    // open excel file
                    args[0] = sExcelFile;
                    m_objBook = m_objBooks.GetType().InvokeMember("Open", System.Reflection.BindingFlags.InvokeMethod, null, m_objBooks, args);
                    m_objSheets = m_objBook.GetType().InvokeMember("Sheets", System.Reflection.BindingFlags.GetProperty, null, m_objBook, null);
                }
            }
            catch (Exception e)
            {
                // This particular COM error message, directly or inside an inner exception, is
                // reported as a language setting problem; any other failure is rewrapped with the
                // file name.
                if (e.Message.Contains("Old format or invalid type library.") || (e.InnerException != null && e.InnerException.Message.Contains("Old format or invalid type library.")))
                {
                    throw new Exception("Error initializing Excel.\n\nYou are trying to run an English version of Excel but the regional settings for your computer are configured for a non-English language.\n\nPlease install the Multilingual User Interface Pack for your version of MS Office.");
                }
                else
                {
                    throw new Exception("Error initializing Excel when trying to open " + sExcelFile + ".\n\n" + e.Message);
                }
            }
        }

        /// <summary>
        /// Errors from the release are ignored so that CloseExcel always continues to the next
        /// object.
        /// </summary>
        private void RealeaseCOM(object oCOM)
        {
            try
            {
                Marshal.ReleaseComObject(oCOM);
            }
            catch { }
        }

        // construct a column name given column id
        // 1 base id
        // first col id = 1 -> first col name = A
        // second col id = 2 -> second col name = B
        private string GetColumnName(int iColumnId)
        {
            // All three letters start one below 'A' and count as unused until they reach 'A'. Each
            // loop pass advances col1, carrying into col2 after 'Z' and into col3 once both are
            // 'Z'. For 4 the result is "D", for 16 it is "P", and for 27 col1 wraps after 'Z' and
            // col2 becomes 'A', giving "AA".
            const char chFirstColumn = 'A';

            char col1 = chFirstColumn;
            char col2 = chFirstColumn;
            char col3 = chFirstColumn;

            col1--;
            col2--;
            col3--;

            for (int i = 0; i < iColumnId; i++)
            {
                if (col1 == 'Z' && col2 == 'Z')
                {
                    col3++;
                    col1 = chFirstColumn;
                    col2 = chFirstColumn;
                }
                else if (col1 == 'Z')
                {
                    col2++;
                    col1 = chFirstColumn;
                }
                else
                {
                    col1++;
                }
            }

            if (col3 >= chFirstColumn)
            {
                return col3.ToString() + col2.ToString() + col1.ToString();
            }
            else if (col2 >= chFirstColumn)
            {
                return col2.ToString() + col1.ToString();
            }

            return col1.ToString();
        }

        // check that table (excel) headers are correct
        private bool CheckHeader()
        {
            // Reads row 1 only; GetRowData returns the cells as [column, row], so index [iRow, 0]
            // is header column iRow.
            Object [,] objData = (Object [,])GetRowData(1, 1);

            for (int iRow = 0; iRow < m_sHeaders.GetLength(0); iRow++)
            {
                if ((string)objData[iRow, 0] != m_sHeaders[iRow])
                {
                    return false;                    
                }
            }

            return true;
        }

        private int GetMaxRowCount()
        {
            int iSum = 0;

            foreach(int i in m_instanceCnt)
            {
                iSum += i;
            }

            return iSum;
        }

        /// <summary>
        /// Walks the instance blocks to find the one holding iRow and returns that block's base fid
        /// for the column plus iRow's offset in the block. For dial plan row 130, column 1: block 0
        /// covers 0..119, block 1 covers 120..239, so the result is m_dataFids[1, 1] + 10. Rows
        /// beyond the total give 0.
        /// </summary>
        private int GetFid(int iRow, int iColumn)
        {
            int iSum = 0;

            for (int i = 0; i <= m_instanceCnt.GetUpperBound(0); i++)
            {
                if ((iRow >= iSum) && (iRow < (iSum + m_instanceCnt[i])))
                {
                    return m_dataFids[iColumn, i] + (iRow - iSum);
                }

                iSum += m_instanceCnt[i];
            }

            return 0; // when this happens, something is terribly wronk
        }

        // read table data from Excel
        private void GetData()
        {
            // get Excel table info
            int iRowCnt = GetUsedRowCount();

            // Row 1 is the header row. With 700 used rows the chunks are 2..335, 336..669 and
            // 670..700.
            int iStart = 2;
            int iEnd = Math.Min(iRowCnt, iStart + ROWS_AT_ONCE);

            while (iStart <= iRowCnt)
            {
                GetData(iStart, iEnd);

                iStart = iEnd + 1;
                iEnd = Math.Min(iRowCnt, iStart + ROWS_AT_ONCE);
            }

            // validate number of rows in each instance:
            int iMaxRowCount = GetMaxRowCount();

            // Checked only after all chunks are read, since one location's rows may be spread over
            // several chunks.
            foreach (KeyValuePair<string, List<string[]>> kvp in m_data)
            {
                if (kvp.Value.Count > iMaxRowCount)
                {
                    throw new Exception(string.Format("Too many rows.\n\n{0} \"{1}\" has {2} rows defined.\nThe maximum allowed numer of rows per {0} is {3}.", 
                        m_sHeaders[0], kvp.Key, kvp.Value.Count, iMaxRowCount));
                }
            }
        }

        // process data read from Excel
        private void ProcessData()
        {
            // create records
            foreach (KeyValuePair<string, List<string[]>> kvp in m_data)
            {
                PVN.TableRecord rec = new PVN.TableRecord();
                rec.Append(m_iKeyFid, kvp.Key);

                // add data from instances
                for (int iRow = 0; iRow < kvp.Value.Count; iRow++)
                {
                    for (int iCol = 0; iCol <= kvp.Value[iRow].GetUpperBound(0); iCol++)
                    {
                        int iFid = GetFid(iRow, iCol);
                        rec.Append(iFid, kvp.Value[iRow][iCol]); // location, dialed string, total length, call type
                    }
                }

                // enter (clear value) for undefined rows (so that when merge do not keep old values)
                int iMaxRowCount = GetMaxRowCount();

                // Fills the rest of the rows up to the limit with empty values so that merging
                // into an old record overwrites its stale rows. kvp.Value[0] always exists because
                // a location is stored only together with its first row.
                for (int iRow = kvp.Value.Count; iRow < iMaxRowCount; iRow++)
                {
                    for (int iCol = 0; iCol <= kvp.Value[0].GetUpperBound(0); iCol++)
                    {
                        int iFid = GetFid(iRow, iCol);
                        rec.Append(iFid, "");
                    }
                }

                // mark processed records to be sent
                rec.Append(GENERATED_FID, MARK_TO_SEND); // FID_GENERATED
                m_records.Add(rec);
            }
        }

        // save records to file
        private void SaveRecords(Common.CommonModel.TableRecords records)
        {
            // Existing records that no new record matched are not changed; after the loop this
            // equals the loaded count minus the changed count.
            m_iNotChangedCnt = records.Count; // initially assume all unchanged
            foreach (PVN.TableRecord rec in m_records)
            {               
                PVN.TableRecord recOld = RecordExists(records, rec);
                if (recOld == null)
                {
                    records.Add(rec);
                    m_iAddedCnt++;
                }
                else
                {
                    // change old record
                    rec.Begin();
                    // Copies every field of the new record onto the old one, which also blanks the
                    // rows ProcessData padded.
                    while (rec.End == false)
                    {
                        int iFid = rec.fid;
                        string sValue = rec.value;
                        recOld.Set(iFid, sValue);

                        rec.Next();
                    }
                    m_iChangedCnt++;
                }
            }
            m_iNotChangedCnt -= m_iChangedCnt; // make corrections
        }

        // check if the record exists
        private PVN.TableRecord RecordExists(Common.CommonModel.TableRecords records, PVN.TableRecord rec)
        {
            // Linear search by key fid; the first match wins, so a duplicated key in the table
            // only ever updates its first record.
            for (int iRec = 0; iRec < records.Count; iRec++)
            {
                if (records[iRec].Get(m_iKeyFid) == rec.Get(m_iKeyFid))
                {
                    return records[iRec];
                }
            }

            return null;
        }

        // read data from Excel up to max 334 rows
        private void GetData(int iStartRow, int iEndRow)
        {
            // get data 
            string[,] objData = (string[,])GetRowData(iStartRow, iEndRow);

            // create instance vectors so as to recreate RD logic
            for (int iRow = 0; iRow < (iEndRow - iStartRow + 1); iRow++)
            {
                // Column 0 holds the location; the other columns shift down by one into sRow.
                string sLocation = objData[0, iRow];

                List<string[]> listValue = null;
                // try to find instances
                if (m_data.ContainsKey(sLocation))
                {
                    // recreate without headers
                    listValue= m_data[sLocation];
                }
                else
                {
                    // add no headers
                    listValue = new List<string[]>();
                    // An empty location is never added, so a row without one is only checked and
                    // dropped.
                    if (!string.IsNullOrEmpty(sLocation))
                    {
                        m_data.Add(sLocation, listValue);
                    }
                }

                // restructure data
                string[] sRow = new string[m_sHeaders.GetLength(0) - 1];
                for (int iCol = 1; iCol < m_sHeaders.GetLength(0); iCol++)
                {
                    sRow[iCol-1] = objData[iCol, iRow];
                }

                // store row
                if (string.IsNullOrEmpty(sLocation))
                {
                    // location not specified, check if all other values are empty, othervise throw error 
                    for (int i = 1; i < m_sHeaders.GetLength(0); i++)
                    {
                        // The error reports the sheet row number, iStartRow + iRow, because iRow
                        // counts from the chunk start.
                        if (!string.IsNullOrEmpty(sRow[i-1]))
                        {
                            throw new Exception(string.Format("Invalid data found.\n\nIn row {0} data for undefined {1} is found.", iStartRow + iRow, m_sHeaders[0]));
                        }
                    }
                }
                else
                {
                    listValue.Add(sRow);
                }
            }
        }

        // get a row
        private Object GetRowData(int iStartRow, int iLastRow)
        {
            // Returns a string[,] of [column, row] covering the header columns from iStartRow to
            // iLastRow, or null when the Range call fails. Excel's Value array is 1-based and
            // [row, column], so cells are transposed and shifted to 0-based, with null cells
            // written as empty strings.
            Object[] args = new Object[2];

            string sStartCell = FIRST_COLUMN + Convert.ToString(iStartRow);
            string sEndCell = GetColumnName(m_sHeaders.GetLength(0)) + Convert.ToString(iLastRow);

            Object rng = null;
            // create range for multiple columns and rows
            try
            {
                args[0] = sStartCell;
                args[1] = sEndCell;
                rng = m_objTableSheet.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty, null, m_objTableSheet, args);
            }
            catch
            {
                return null;
            }

            // get data
            Object[,] valueArray = (Object[,])rng.GetType().InvokeMember("Value",
                System.Reflection.BindingFlags.GetProperty, null, rng, null);
          
            // Value is 1-based, so the upper bound of dimension 0 is the row count and the loop
            // below runs from 0 to iBnd - 1.
            long iBnd = valueArray.GetUpperBound(0); // dimention 0 upper bound is equal to number of rows

            // put data into string array
            Object objData = Array.CreateInstance(typeof(System.String), m_sHeaders.GetLength(0), (int)iBnd);

            for (long recordNumber = 0; recordNumber < iBnd; recordNumber++)
            {
                for (int iHeader = 0; iHeader < m_sHeaders.GetLength(0); iHeader++)
                {
                    string value;
                    if ((valueArray[recordNumber + 1, iHeader + 1] != null) && (valueArray[recordNumber + 1, iHeader + 1].ToString().Length > 0))
                    {
                        value = valueArray[recordNumber + 1, iHeader + 1].ToString();
                    }
                    else
                    {
                        value = "";
                    }

                    ((Array)objData).SetValue(value, (long)iHeader, recordNumber);
                }
            }

            return objData;
        }

        // get number of used rows
        private int GetUsedRowCount()
        {
            Object objUsedRange = null;
            // Result of UsedRange.Rows.Count, which GetData treats as the last row number to read.
            objUsedRange = m_objTableSheet.GetType().InvokeMember("UsedRange", System.Reflection.BindingFlags.GetProperty,
                null, m_objTableSheet, null);

            Object objRows = objUsedRange.GetType().InvokeMember("Rows", System.Reflection.BindingFlags.GetProperty,
                null, objUsedRange, null);
            return (int)objRows.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty,
                null, objRows, null);
        }

        #endregion

        #endregion
    }
}
