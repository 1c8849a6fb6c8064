/*
 * Lets the user pick tables in a dialog, then writes each picked table to its own worksheet of a
 * workbook built from a fixed template, moving the progress bar by .tbl file size. RunReport must
 * run first, since the table list, worksheet list and DisplayData all read the dialog it creates.
 */
using System.Collections.Generic;
using Galdevia.ProVision.ReportHub.Data;
using Galdevia.ProVision.ReportHub.Model;

namespace Galdevia.ProVision.ReportHub
{
  public class MultiGridReportRunner : ReportRunner
  {
    private const string EXCEL_FILE_TEMPLATE = "Book1.xlsx";

    /// <summary>
    /// Stays null until RunReport creates it.
    /// </summary>
    private GridSelectForm m_gridDlg;

    public MultiGridReportRunner(DetailsData detailsData, Config config, ReportHubAdapter adapter)
      : base(detailsData, config, adapter)
    {
    }

    public override void RunReport()
    {
      m_gridDlg = new GridSelectForm(m_detailsData, mConfig, this);
      m_gridDlg.ShowDialog();
    }

    public override List<string> GetTables()
    {
      return m_gridDlg.GetTables();
    }

    public override List<string> GetWorkSheets()
    {
      // Worksheets map one to one onto the picked tables, so both lists come from the same dialog
      // call.
      return m_gridDlg.GetTables();
    }

    public override string GetSortType(string sTable)
    {
      return null;
    }

    public override int GetSortFID(string sTable)
    {
      return 0;
    }

    public override BaseReport GetExcelReport()
    {
      return new MultiGridReport(m_detailsData);
    }

    public override string GetTemplate()
    {
      return EXCEL_FILE_TEMPLATE;
    }

    public override void DisplayData(Reporter rep, System.ComponentModel.BackgroundWorker worker)
    {
      List<string> lstTables = GetTables();
      int sheetsCount = lstTables.Count;
      System.IO.DirectoryInfo configDirInfo = new System.IO.DirectoryInfo(m_sConfig);

      // Calcultion total report size based on .tbl files size
      long totalConfigSize = 0;
      // Only tables with a matching .tbl file in the config directory add to the total.
      for (int index = 0; index < sheetsCount; index++)
      {
        string sTable = lstTables[index];
        System.IO.FileInfo[] fileInfo = configDirInfo.GetFiles(System.IO.Path.GetFileName(sTable + ".tbl"));
        if (fileInfo.Length > 0)
          totalConfigSize += fileInfo[0].Length;
      }
      m_report.SetWorkSheets(sheetsCount);
      long configSizeProcessed = 0;

      // Cancellation is checked before each step, so a cancelled run stops between tables rather
      // than in the middle of one.
      if (!worker.CancellationPending)
        m_report.SetSpecial(lstTables);

      for (int index = 0; index < sheetsCount; index++)
      {
        if (!worker.CancellationPending)
        {
          string sTable = lstTables[index];
          rep.SetLabel(string.Format("Adding {0} to report ...", sTable));

          PvnTable reportTable = new PvnTable(sTable, m_sConfig);
          int numColumns = 0;
          string[,] gridData = null;
          int numRows = 0;
          // The column count, row count and string grid are all filled through the ref arguments.
          reportTable.GetGridData(ref numColumns, ref numRows, ref gridData);
          m_report.DisplayTable(index, sTable, numColumns, numRows, gridData);

          // Progress bar stuff
          System.IO.FileInfo[] fileInfo = configDirInfo.GetFiles(System.IO.Path.GetFileName(sTable + ".tbl"));
          if (fileInfo.Length > 0)
          {
            configSizeProcessed += fileInfo[0].Length;
            // Progress runs from 11 to 91: for example, 300 of 600 bytes done gives 11 +
            // 80*300/600 = 51.
            worker.ReportProgress(11 + (int)((80 * configSizeProcessed) / totalConfigSize));
          }

          // Release resources taken by the table
          reportTable.Close();
        }
      }
    }
  }
}
