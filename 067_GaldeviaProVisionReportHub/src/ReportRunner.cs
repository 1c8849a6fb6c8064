/*
 * Builds an Excel report for one report type from the configuration's .tbl data tables, and keeps
 * ReportHub settings as string values in the registry. StartReport shows a modal ProcessingForm
 * and reacts to how it closes. Run opens a BaseReport from the template, lets DisplayData load the
 * tables and fill the worksheets, and then saves the workbook. The adapter, keyed by the report
 * type, supplies the tables, worksheets, sort settings, template, cell layout and detail cells.
 * m_report is shared between Run, DisplayData and SetDetails until the save, and the saved path is
 * kept in m_sReportFile for StartReport.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.ReportHub.Data;
using Galdevia.ProVision.ReportHub.Model;

using Microsoft.Win32;
using System.Globalization;

namespace Galdevia.ProVision.ReportHub
{
  /// <summary>
  /// Class to read and write report settings in the registry.
  /// </summary>
  internal class ReportHubBase
  {
    /// <summary>
    /// RegKey
    /// </summary>
    private static RegistryKey RegKey
    {
      // Each read opens the "ReportHub" subkey under the product key, and creates it if it does
      // not exist yet, so callers never get null here.
      get
      {
        return BaseConfig.PVRegKey.CreateSubKey("ReportHub");
      }
    }

    /// <summary>
    /// GetSubKeyValue
    /// </summary>
    /// <param name="sSubKeyFileName">string</param>
    /// <returns></returns>
    public static string GetSubKeyValue(string sSubKeyFileName)
    {
      // A value that is missing is returned as an empty string, so callers need not test for null.
      if (RegKey.GetValue(sSubKeyFileName) == null)
      {
        return "";
      }
      return RegKey.GetValue(sSubKeyFileName).ToString();
    }

    /// <summary>
    /// SetSubKeyValue
    /// </summary>
    /// <param name="sSubKeyFileName">string</param>
    /// <param name="sSubValLocation">string</param>
    public static void SetSubKeyValue(string sSubKeyFileName, string sSubValLocation)
    {
      // The value is stored as a string under the given name and replaces any earlier value with
      // that name.
      RegKey.SetValue(sSubKeyFileName, sSubValLocation);
    }

  }

  /// <summary>
  /// Class to run report.
  /// </summary>
  public class ReportRunner: Generator
  {
    /// <summary>
    /// m_details
    /// </summary>
    protected DetailsData m_detailsData;

    protected String m_sConfig;
    protected String m_sCsvFile;
    protected String m_sMappingFile;
    protected String m_sTextFile;

    protected BaseReport m_report;
    protected String m_sReportFile;

    protected ReportHubAdapter m_adapter;

    protected Config mConfig;
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="detailsData">DetailsData</param>
    /// <param name="config">Config</param>
    /// <param name="adapter">ReportHubAdapter</param>
    public ReportRunner(DetailsData detailsData, Config config, ReportHubAdapter adapter)
    {
      // The file names are copied from detailsData, and the config folder is made absolute by
      // joining it to the projects path; DisplayData and SetDetails look for the .tbl files in
      // that folder.
      m_detailsData = detailsData;
      mConfig = config;
      m_sCsvFile = m_detailsData.CsvFile;
      m_sTextFile = m_detailsData.TextFile;
      m_sMappingFile = m_detailsData.MappingFile;
      m_sConfig = Path.Combine(BaseConfig.PVProjectsPath, m_detailsData.Config);
      m_adapter = adapter;
    }
    /// <summary>
    /// RunReport
    /// </summary>
    public virtual void RunReport()
    {
      // Subclasses can override StartReport to change the whole flow; by default RunReport only
      // delegates to it.
      StartReport();
    }
    /// <summary>
    /// GetTables
    /// </summary>
    /// <returns></returns>
    public virtual List<string> GetTables()
    {
      // The order of this list sets the load order in DisplayData and the row order of the table
      // list written by SetDetails.
      return m_adapter.Tables(m_detailsData.ReportType);
    }
    /// <summary>
    /// IsOptional
    /// </summary>
    /// <param name="sTable">string</param>
    /// <returns></returns>
    public bool IsOptional(string sTable)
    {
      // An optional table that fails to load or has no rows only adds a warning; any other such
      // table stops the report.
      return m_adapter.IsOptional(m_detailsData.ReportType, sTable);
    }
    /// <summary>
    /// GetWorkSheets
    /// </summary>
    /// <returns></returns>
    public virtual List<string> GetWorkSheets()
    {
      return m_adapter.WorkSheets(m_detailsData.ReportType);
    }
    /// <summary>
    /// GetSortType
    /// </summary>
    /// <param name="sTable">string</param>
    /// <returns>string</returns>
    public virtual string GetSortType(string sTable)
    {
      // The sort type and the sort FID are both passed to PvnTable.LoadData for the same table.
      return m_adapter.GetSortType(m_detailsData.ReportType, sTable);
    }

    /// <summary>
    /// GetSortFID
    /// </summary>
    /// <param name="sTable">string</param>
    /// <returns>int</returns>
    public virtual int GetSortFID(string sTable)
    {
      // The FID is stored as hexadecimal text, so "1A" gives 26; an empty or null value gives 0.
      string sTemp = m_adapter.GetSortFID(m_detailsData.ReportType, sTable);
      if (!string.IsNullOrEmpty(sTemp))
      {
        return int.Parse(sTemp, NumberStyles.AllowHexSpecifier);
      }
      return 0;
    }
    /// <summary>
    /// CanRun
    /// </summary>
    /// <returns>bool</returns>
    public virtual bool CanRun()
    {
      // These hooks always return true here and are meant for subclasses to override.
      return true;
    }
    /// <summary>
    /// MakeItRun
    /// </summary>
    public virtual bool MakeItRun()
    {
      return true;
    }
    /// <summary>
    /// GetExcelReport
    /// </summary>
    /// <returns>BaseReport</returns>
    public virtual BaseReport GetExcelReport()
    {
      // Subclasses override this to supply their own BaseReport type; Run calls it once for each
      // run.
      return new BaseReport(m_detailsData);
    }

    /// <summary>
    /// GetTemplate
    /// </summary>
    /// <returns>string</returns>
    public virtual string GetTemplate()
    {
      return m_adapter.GetTemplate(m_detailsData.ReportType);
    }
    /// <summary>
    /// Generates Excel Reports and does parameter validate
    /// </summary>
    /// <param name="rep">Reporter</param>
    /// <param name="worker">BackgroundWorker</param>
    /// <param name="e">DoWorkEventArgs</param>
    public void Run(Reporter rep, BackgroundWorker worker, DoWorkEventArgs e)
    {
      // Cancellation is checked before each stage, so a cancelled worker skips opening Excel and
      // moves on to the cleanup branch below.
      if (!worker.CancellationPending)
      {
        rep.SetLabel("Initializing Excel ...");
        m_report = GetExcelReport();
        // The config path has to be set before InitializeExcel, which opens the workbook from the
        // adapter's template.
        m_report.PVNConfig = m_sConfig;
        m_report.InitializeExcel(GetTemplate());
        worker.ReportProgress(10);
      }

      // DisplayData reports progress from 11 to 81 and checks cancellation on its own.
      DisplayData(rep, worker);

      if (!worker.CancellationPending)
      {
        rep.SetLabel("Saving Excel report ...");
        m_report.SaveExcel();
        worker.ReportProgress(99);
        m_report.CloseExcel();

        // The path is kept before m_report is dropped, because StartReport uses it to name and
        // open the file.
        m_sReportFile = m_report.ReportFile;
        m_report = null;

        worker.ReportProgress(100);
      }
      else
      {
        // On cancellation the Excel session is closed and any file already written is deleted, so
        // no partial report is left behind; e.Cancel then tells the worker that the run was
        // cancelled.
        if ((m_report != null))
        {
          m_report.CloseExcel();
          if (!string.IsNullOrEmpty(m_report.ReportFile) && File.Exists(m_report.ReportFile))
          {
            File.Delete(m_report.ReportFile);
          }
        }
        e.Cancel = true;
      }
    }

    /// <summary>
    /// StartReport
    /// </summary>
    public virtual void StartReport()
    {
      // ShowDialog blocks until the processing form closes; its DialogResult decides which of the
      // three branches below runs.
      ProcessingForm form = new ProcessingForm(this, mConfig);

      form.ShowDialog();

      if (form.DialogResult == DialogResult.OK)
      {
        // All warnings are joined into one message box, each on its own line.
        if (form.Warnings.Count > 0)
        {
          String warning = "";
          foreach (String w in form.Warnings)
            warning += "\n" + w;
          MessageBox.Show("Report generated with warning(s).\n" + warning, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        // The last three path segments of the config folder, with extensions removed, make the
        // label; for example "...\Proj\Dev\Cfg.cfg" gives "Proj\Dev\Cfg". The path needs at least
        // three segments.
        char[] splitter = { '\\', '/', ':' };
        String[] aS = m_sConfig.Split(splitter);
        String cS = Path.GetFileNameWithoutExtension(aS[aS.Length - 3]) + "\\" + Path.GetFileNameWithoutExtension(aS[aS.Length - 2]) + "\\" + Path.GetFileNameWithoutExtension(aS[aS.Length - 1]);
        String file = Path.GetFileName(m_sReportFile);
        // For these two report types the full config folder path is shown instead of the
        // three-segment label.
        if (m_detailsData.ReportType == "IPO Config Report for ACO" || m_detailsData.ReportType == "IPO Config Report for Galdevia OneCloud Private Label")
        {
          MessageBox.Show($"Excel report \"{file}\" created in {m_sConfig} folder.", "Report Generated", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        else
        {
          MessageBox.Show($"Excel report \"{file}\" created in {cS} config.", "Report Generated", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        // The finished workbook is opened in the default program for its file type.
        WindowHelper.OpenFileInDefaultEditor(m_sReportFile);
      }
      else if (form.DialogResult == DialogResult.Cancel)
      {
        // On cancel the Excel session is closed but the file is not deleted in this branch.
        if ((m_report != null))
        {
          m_report.CloseExcel();
          m_report = null;
        }

        MessageBox.Show("Report generation cancelled.", "Cancelled", MessageBoxButtons.OK, MessageBoxIcon.Stop);
      }
      else
      {
        // Any other result counts as a failure: the partial file is deleted and form.Error is
        // shown to the user.
        if ((m_report != null))
        {
          m_report.CloseExcel();
          if (!string.IsNullOrEmpty(m_report.ReportFile) && File.Exists(m_report.ReportFile))
          {
            File.Delete(m_report.ReportFile);
          }
          m_report = null;
        }
        MessageBox.Show("Report generation aborted.\n\n" + form.Error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
      }
    }

    /// <summary>
    /// ModifyData
    /// </summary>
    /// <param name="FIDs">List&lt;int&gt;</param>
    /// <param name="saRet">string[,]</param>
    /// <param name="iRowCnt">int</param>
    public virtual void ModifyData(List<int> FIDs, ref string[,] saRet, int iRowCnt)
    {
    }
    /// <summary>
    /// Displays loaded data and does parameter validation
    /// </summary>
    /// <param name="rep">Reporter</param>
    /// <param name="worker">BackgroundWorker</param>
    public virtual void DisplayData(Reporter rep, BackgroundWorker worker)
    {
      // The method has three phases: load every table, fill each worksheet from the adapter's cell
      // rows, then write the report details.
      List<string> aTables = GetTables();
      List<string> aWorksheets = GetWorkSheets();

      DirectoryInfo di = new DirectoryInfo(m_sConfig);
      long lTotalBites = 0;
      // This first pass sums the sizes of the existing .tbl files, which the load progress is
      // measured against.
      for (int iTableCount = 0; iTableCount < aTables.Count; iTableCount++)
      {
        string sTempTableName = aTables[iTableCount];
        FileInfo[] fi = di.GetFiles(Path.GetFileName(sTempTableName + ".tbl"));
        if (fi.Length > 0)
        {
          lTotalBites += fi[0].Length;
        }

      }

      long lLoadedBites = 0;

      Dictionary<string, PvnTable> tables = new Dictionary<string, PvnTable>();
      for (int iTableCount = 0; iTableCount < aTables.Count; iTableCount++)
      {
        // warned stops a second warning for the same optional table when the load failed and the
        // table then has no records.
        bool warned = false;
        if (!worker.CancellationPending)
        {
          string sTempTableName = aTables[iTableCount];
          rep.SetLabel(String.Format("Loading {0} table ...", sTempTableName));

          PvnTable pvnTable = new PvnTable(sTempTableName, m_sConfig);
          try
          {
            pvnTable.LoadData(GetSortType(sTempTableName), GetSortFID(sTempTableName));
          }
          catch (Exception exc)
          {
            // Before the exception is rethrown, every table loaded so far is closed, so no file
            // handles stay open.
            if (!IsOptional(sTempTableName))
            {
              foreach (KeyValuePair<string, PvnTable> table in tables)
              {
                table.Value.Close();
              }
              tables.Clear();
              throw exc;
            }
            else
            {
              rep.SetWarning(exc.Message);
              warned = true;
            }
          }

          // A table with no records is closed at once; for a required table this ends the report
          // with an error, for an optional one it adds a warning.
          if (pvnTable.RecordCount == 0)
          {
            pvnTable.Close();
            if (!IsOptional(sTempTableName))
            {
              foreach (KeyValuePair<string, PvnTable> table in tables)
              {
                table.Value.Close();
              }
              tables.Clear();
              throw new Exception($"There is no relevant data in the {sTempTableName} object.The report will not be produced.");
            }
            else
            {
              //Warnung hinzufügen
              if (!warned)
              {
                rep.SetWarning($"There is no relevant data in the {sTempTableName} object");
              }
            }
          }

          // The table is added even when it is empty, so worksheet rows that name it still find an
          // entry in the dictionary.
          tables.Add(sTempTableName, pvnTable);
          FileInfo[] fi = di.GetFiles(Path.GetFileName(sTempTableName + ".tbl"));
          if (fi.Length > 0)
          {
            lLoadedBites += fi[0].Length;
            // Loading takes progress from 11 to 66; for example, with 400 of 1000 bytes loaded the
            // value is 11 + 55*400/1000 = 33.
            worker.ReportProgress(11 + (int)(55 * lLoadedBites / lTotalBites));
          }
        }
      }

      m_report.SetWorkSheets(aWorksheets.Count);

      int iWorkSheetCount = 0;
      foreach (string sWorkSheetName in aWorksheets)
      {
        if (!worker.CancellationPending)
        {
          // Each row returned by the adapter gives the source table, a comma-separated list of hex
          // FIDs, a MultiFIDs flag and the top-left cell for that block.
          List<DataRow> wsData = m_adapter.GetDisplayData(m_detailsData.ReportType, sWorkSheetName);
          rep.SetLabel(String.Format("Populating {0} worksheet ...", sWorkSheetName));
          foreach (DataRow row in wsData)
          {
            PvnTable wsTable = tables[row["TableName"].ToString()];

            String[] fidsString = row["FIDs"].ToString().Split(',');

            List<int> fidList = new List<int>();
            List<FidData> multiFids = new List<FidData>();

            // In multi-FID mode each entry is a key into the adapter's FID data; all its FIDs are
            // flattened into fidList for the table read, and the FidData objects are kept so
            // SetMultiData can rearrange the result.
            if (row["MultiFIDs"].ToString() == "true")
            {
              for (int i = 0; i < fidsString.Length; i++)
              {
                DataRow fidRow = m_adapter.GetFIDData(m_detailsData.ReportType, sWorkSheetName, row["TableName"].ToString(), fidsString[i]);
                if (fidRow != null)
                {
                  FidData fd = new FidData();
                  fd.SetFIDs(fidRow["DataFIDs"].ToString());
                  fd.SetInstances(fidRow["DataInstances"].ToString());
                  fd.IsKey = (fidRow["IsKey"].ToString() == "true");
                  fd.CheckForEmpty = (fidRow["CheckForEmpty"].ToString() == "true");
                  fidList.AddRange(fd.AllFids());
                  multiFids.Add(fd);
                }
              }
            }
            else
            {
              for (int i = 0; i < fidsString.Length; i++)
              {
                // Plain entries are parsed as hexadecimal FIDs in the order given, which sets the
                // column order of the data block.
                fidList.Add(int.Parse(fidsString[i], NumberStyles.AllowHexSpecifier));
              }
            }

            if (fidList.Count() > 0)
            {
              String[,] temp = null;
              int iRowCnt = 0;
              // SetData fills temp with one row per record and one column per FID and returns the
              // row count; ModifyData then lets subclasses change the values before they are
              // written.
              SetData(tables, row["TableName"].ToString(), fidList, ref temp, ref iRowCnt);
              ModifyData(fidList, ref temp, iRowCnt);
              m_report.OpenWorksheet(iWorkSheetCount, sWorkSheetName);
              //VDNインスタンスアクセスフラグ付き変数の不具合対策 START
              if (m_detailsData.ReportType == DetailsData.VECTOR_VARIABLES_REPORT && sWorkSheetName == "Variables")
              {
                // For the Variables sheet of this report type, the first four characters of the
                // first FID string are swapped for the paired prefix, and that FID is read only
                // when the first row's column 1 is "vdn" and column 5 is empty; its value is then
                // written into column 5 of the first row only.
                String[,] temp2 = null;
                int iRowCnt2 = 0;
                List<int> fidList2 = new List<int>();
                // VDN名称FIDの先頭4桁を特定して、置き換えるべきFIDを特定する
                String sTemp = fidsString[0].Substring(0, 4);
                String sResult = "";
                if (sTemp == "7001")
                {
                  sResult = fidsString[0].Replace(sTemp, "7009");
                }
                else if (sTemp == "7501")
                {
                  sResult = fidsString[0].Replace(sTemp, "7508");
                }
                else if (sTemp == "7509")
                {
                  sResult = fidsString[0].Replace(sTemp, "7510");
                }
                fidList2.Add(int.Parse(sResult, NumberStyles.AllowHexSpecifier));
                // テーブル名がvdnの場合、VDN名称が取得できていないときだけ再取得する
                if (temp[ 0, 1 ] == "vdn" && temp[ 0, 5 ] == "")
                {
                  wsTable.SetData(fidList2, ref temp2, ref iRowCnt2);
                  if (temp2[ 0, 0 ] != "")
                  {
                    temp[0, 5] = temp2[0, 0];
                  }
                }
              }
              //VDNインスタンスアクセスフラグ付き変数の不具合対策 END
              if (multiFids.Count() > 0)
              {
                m_report.SetMultiData(multiFids, ref temp, ref iRowCnt);
              }
              // The block is written starting at the row's Cell, with temp.GetLength(1) columns
              // and iRowCnt rows.
              m_report.PopulateSpreadsheet(sWorkSheetName, row["Cell"].ToString(), temp.GetLength(1), iRowCnt, temp);

            }
          }

          // Worksheets take progress from 66 to 81; the post-increment uses the old count, so with
          // three sheets the values are 66, 71 and 76.
          worker.ReportProgress(66 + (15 * iWorkSheetCount++) / aWorksheets.Count);
        }
      }

      // The tables are closed only after every worksheet has been filled, because rows on
      // different sheets can read the same table.
      foreach (KeyValuePair<string, PvnTable> table in tables)
      {
        table.Value.Close();
      }

      // SetDetails writes the metadata cells and reports 81 when it finishes.
      SetDetails(rep, worker, 81);
    }

    /// <summary>
    /// SetData
    /// </summary>
    /// <param name="tables">Dictionary&lt;string, PvnTable&gt;</param>
    /// <param name="sName">string</param>
    /// <param name="iFIDs">List&lt;int&gt;</param>
    /// <param name="saRet">string[,]</param>
    /// <param name="iRowCnt">int</param>
    public virtual void SetData(Dictionary<string, PvnTable> tables, string sName, List<int> iFIDs, ref string[,] saRet, ref int iRowCnt)
    {
      // Subclasses override this to build or combine rows from several tables; the default reads
      // only the named table.
      tables[sName].SetData(iFIDs, ref saRet, ref iRowCnt);
    }
    /// <summary>
    /// SetDetails
    /// </summary>
    /// <param name="rep">Reporter</param>
    /// <param name="worker">BackgroundWorker</param>
    /// <param name="iProgress">int</param>
    protected void SetDetails(Reporter rep, BackgroundWorker worker, int iProgress)
    {
      #region Set report details

      // The table list is fetched again here so the details list the same tables, in the same
      // order, as DisplayData loaded.
      List<string> aTables = GetTables();

      rep.SetLabel("Settting report details ...");

      // Cells (CustomerTitle CustomerCell NoteTitle NoteCell Tables1stCell TablesModified1stCell ProjectCell DeviceCell ConfigCell)
      string[,] saCells = { { "NameCell", "NameWorkSheet", null},
                            { "DateTimeCell", "DateTimeWorkSheet", null},
                            { "CustomerCell", "CustomerWorkSheet", "CustomerTitleCell"},
                            { "NoteCell", "NoteWorkSheet", "NoteTitleCell"},
                            { "Tables1stCell", "TablesWorkSheet", null },
                            { "TablesModified1stCell", "TablesModifiedWorkSheet", null },
                            { "ProjectCell", "ProjectWorkSheet", null },
                            { "DeviceCell", "DeviceWorkSheet", null },
                            { "ConfigCell", "ConfigWorkSheet", null },
                            { null, null, null }
                          };

      // Details
      string[][] saDetails = { new string[1], //ReportName
                               new string[1], //DateTime
                               new string[1], //CustomerName
                               new string[1], //Note
                               new string[aTables.Count], //Table names
                               new string[aTables.Count], //Time
                               new string[1], // Project
                               new string[1], // Device
                               new string[1]}; // Config

      // Row i of saCells is paired with saDetails[i], and the null row in saCells ends the loop
      // below, so the two arrays must stay aligned when an entry is added.
      saDetails[0][0] = m_detailsData.ReportName;

      DateTime today = DateTime.Now;
      saDetails[1][0] = today.ToString();
      saDetails[2][0] = m_detailsData.CustomerName;
      saDetails[3][0] = m_detailsData.Note;
      
      // For each table the .tbl file's last write time is recorded, or "<missing>" when the file
      // is not in the config folder.
      DirectoryInfo di = new DirectoryInfo(m_sConfig);
      for (int i = 0; i < aTables.Count; i++)
      {
        saDetails[4][i] = aTables[i];
        FileInfo[] fi = di.GetFiles(Path.GetFileName(aTables[i] + ".tbl"));
        if (fi.Length > 0)
        {
          saDetails[5][i] = fi[0].LastWriteTime.ToString();
        }
        else
        {
          saDetails[5][i] = "<missing>";
        }
      }

      // Project, device and config names come from the last three segments of the config folder
      // path, the same split StartReport uses.
      char[] splitter = { '\\', '/', ':' };
      String[] aS = m_sConfig.Split(splitter);
      saDetails[6][0] = Path.GetFileNameWithoutExtension(aS[aS.Length - 3]);
      saDetails[7][0] = Path.GetFileNameWithoutExtension(aS[aS.Length - 2]);
      saDetails[8][0] = Path.GetFileNameWithoutExtension(aS[aS.Length - 1]);

      // The adapter decides for each detail whether the report type places it and returns its
      // cell, worksheet and optional title cell; details it does not place are skipped.
      for (int iDetailCount = 0; !string.IsNullOrEmpty(saCells[iDetailCount, 0]); iDetailCount ++)
      {
        string sCell = null;
        string sWorksheet = null;
        string sStoredTitleCell = null;
        if (m_adapter.Details(m_detailsData.ReportType, saCells[iDetailCount, 0], saCells[iDetailCount, 1], saCells[iDetailCount, 2], ref sCell, ref sWorksheet, ref sStoredTitleCell))
        {
          // An empty detail writes nothing to its own cell, and when a title cell is defined that
          // title is overwritten with an empty string, so no label stands without a value.
          if (string.IsNullOrEmpty(saDetails[iDetailCount][0]))
          {
            if (!string.IsNullOrEmpty(sStoredTitleCell))
            {
              m_report.OpenWorksheet(-1, sWorksheet);
              String[,] temp = new string[1, 1];
              temp[0, 0] = "";
              m_report.PopulateSpreadsheet(sWorksheet, sStoredTitleCell, 1, 1, temp);
            }
          }
          else
          {
            m_report.OpenWorksheet(-1, sWorksheet);
            // Each detail is written as a single column, one row per value, so the table names and
            // their times fill cells downward.
            string[,] temp = new string[saDetails[iDetailCount].Length, 1];
            for (int iIndex = 0; iIndex < saDetails[iDetailCount].Length; iIndex++)
            {
              temp[iIndex, 0] = saDetails[iDetailCount][iIndex];
            }
            m_report.PopulateSpreadsheet(sWorksheet, sCell, 1, saDetails[iDetailCount].Length, temp);
          }
        }
      }
      #endregion


      // The progress value comes from the caller, so subclasses that call SetDetails can fit it
      // into their own progress scale.
      worker.ReportProgress(iProgress);

    }
  }
}
