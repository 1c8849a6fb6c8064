/*
 * Holds a site's extensions with a log and summary of each run; it reads them from a workbook and
 * writes the ticked ones to a CSV file. Load fills ACOData from the first sheet of an Excel
 * workbook through Excel automation, adding each row unticked. The user's ticks (Check = 1) then
 * pick what Export writes, one CSV line per row built with GetCsvField. Messages go out through
 * static events, so every instance reports to the same handlers. Canceled is the flag a worker
 * running Load or Export shares with the thread that stops it, and both methods also set it on
 * failure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;

namespace Galdevia.ProVision.ACOMT.Data
{
    /// <summary>
    /// A site's extensions, users and queues (ACOData), with the log and summary of their loading: Load reads
    /// the site workbook, Export writes the ticked rows to the PCM export file.
    /// </summary>
    [DesignerCategory("code")]
    public class ACOMTDataSet : DataSet
    {
        /// <summary>
        /// Static, so its handlers get messages from every instance. DoLog raises it with a level
        /// text ("Info", "Warning" or "Error") and the message, and adds nothing to the Log table
        /// itself.
        /// </summary>
        public static event LogEventDelegate LogEvent;
        /// <summary>
        /// Raised by ReportProgress with a null sender; ProgressPercentage runs from 0 to 100 and
        /// UserState carries the status text.
        /// </summary>
        public static event ProgressChangedEventHandler ProgressChanged;

        private readonly LogDataTable tableLog = new LogDataTable();
        private readonly SummaryDataTable tableSummary = new SummaryDataTable();
        private readonly ACODataDataTable tableACOData = new ACODataDataTable();
        /// <summary>
        /// Guarded by lock (this) in Canceled and never reset here. Once it is set, each later Load
        /// or Export stops before it handles its first row, until a caller clears it.
        /// </summary>
        private bool m_bCanceled = false;

        public ACOMTDataSet()
        {
            DataSetName = "ACOMTDataSet";
            Tables.Add(tableLog);
            Tables.Add(tableSummary);
            Tables.Add(tableACOData);
        }

        public LogDataTable Log
        {
            get { return tableLog; }
        }

        public SummaryDataTable Summary
        {
            get { return tableSummary; }
        }

        public ACODataDataTable ACOData
        {
            get { return tableACOData; }
        }

        /// <summary>
        /// Set from the dialog's thread while the worker polls it.
        /// </summary>
        public bool Canceled
        {
            // The lock lets a value set on the dialog's thread be seen by the worker's next check.
            get { lock (this) { return m_bCanceled; } }
            set { lock (this) { m_bCanceled = value; } }
        }

        public void DoLog(string sLvl, string sDesc)
        {
            if (LogEvent != null)
                LogEvent(sLvl, sDesc);
        }

        public static void ReportProgress(int progressValue, string progressInfo)
        {
            if (ProgressChanged != null)
                ProgressChanged(null, new ProgressChangedEventArgs(progressValue, progressInfo));
        }

        /// <summary>
        /// Reads the first sheet of the site workbook: row 1 names ACOData's columns, each row below is an
        /// extension. Rows come in unticked; a header that names no column is logged and left out.
        /// </summary>
        public void Load(string sWorkbook)
        {
            ReportProgress(0, "Loading site workbook");
            DoLog("Info", "Loading site workbook " + sWorkbook);
            // Starts an Excel instance for this call; the finally block quits it on every way out,
            // including the returns on cancel and on error.
            Application excel = new Application();
            try
            {
                // Worksheets is 1-based, so this is the first sheet.
                Worksheet sheet = excel.Workbooks.Open(sWorkbook).Worksheets[1];
                Range used = sheet.UsedRange;
                int nRows = used.Rows.Count, nColumns = used.Columns.Count;
                // Indexed by sheet column, from 1 to nColumns, with slot 0 unused; each slot holds
                // the ACOData column index its header names, or -1. For the headers Extension,
                // Notes, US_Name this holds [_, 0, -1, 5].
                int[] columns = new int[nColumns + 1];
                for (int c = 1; c <= nColumns; c++)
                {
                    // An empty cell's Value2 is null, which Convert.ToString turns into an empty
                    // string; no column has that name, so a blank header maps to -1 and is logged.
                    string sHeader = Convert.ToString(((Range)sheet.Cells[1, c]).Value2);
                    columns[c] = ACOData.Columns.IndexOf(sHeader);
                    if (columns[c] < 0)
                        DoLog("Warning", "Column '" + sHeader + "' of the site workbook is not used.");
                }

                // Row 1 holds the headers, so data starts at row 2.
                for (int r = 2; r <= nRows; r++)
                {
                    // Checked before each row, so a cancel keeps the rows already added but adds
                    // no summary rows.
                    if (Canceled)
                    {
                        DoLog("Warning", "Operation Canceled");
                        ReportProgress(100, "Operation Canceled");
                        return;
                    }
                    // Divides by nRows + 1 so the bar stays below 100 until the final report. With
                    // 11 used rows, row 2 gives 200 / 12 = 16 and row 11 gives 1100 / 12 = 91.
                    ReportProgress((r * 100) / (nRows + 1), "Loading extensions");
                    DataRow row = ACOData.NewRow();
                    for (int c = 1; c <= nColumns; c++)
                    {
                        // Cells under an unused header are dropped, and columns the sheet lacks
                        // keep their empty-string default.
                        if (columns[c] >= 0)
                            row[columns[c]] = Convert.ToString(((Range)sheet.Cells[r, c]).Value2);
                    }
                    // A row with an empty Extension is not added. Because the column defaults to
                    // an empty string, a sheet without an Extension header skips every row.
                    if (string.IsNullOrEmpty(row["Extension"] as string))
                    {
                        DoLog("Warning", "Row " + r + " of the site workbook has no extension and is skipped.");
                        continue;
                    }
                    // Each loaded row starts unticked; Export writes only rows whose Check is 1.
                    row["Check"] = 0;
                    ACOData.Rows.Add(row);
                }
            }
            catch (Exception e)
            {
                DoLog("Error", "Cannot read the site workbook " + sWorkbook + ". " + e.Message);
                // Lets a caller that polls Canceled see the failure; rows added before the error
                // stay in ACOData.
                Canceled = true;
                ReportProgress(100, "Loading failed");
                return;
            }
            finally
            {
                excel.Quit();
            }

            // Reached only when every row was read. The counts cover all of ACOData, so they
            // include rows left by an earlier Load, because nothing here clears the table.
            Summary.AddSummaryRow("Site workbook", sWorkbook, "");
            Summary.AddSummaryRow("Extensions", ACOData.Rows.Count.ToString(), "");
            // Counts rows with a non-empty US_Name, and below, a non-empty CQ_QueueName; a queue
            // named on several extensions counts once for each of those rows.
            Summary.AddSummaryRow("Users", ACOData.Select("US_Name <> ''").Length.ToString(), "");
            Summary.AddSummaryRow("Queues", ACOData.Select("CQ_QueueName <> ''").Length.ToString(), "");
            DoLog("Info", "Loaded " + ACOData.Rows.Count + " extension(s).");
            ReportProgress(100, "Site workbook loaded");
        }

        /// <summary>
        /// Writes the ticked rows to the PCM export file, a line each: Extension, DataFrom and the EX_, US_ and
        /// CQ_ fields, as CSV fields.
        /// </summary>
        public void Export(string sFile)
        {
            ReportProgress(0, "Exporting extensions");
            DoLog("Info", "Exporting the ticked extensions to " + sFile);
            int nExported = 0;
            try
            {
                // Opens sFile for writing and replaces any earlier content. The using block closes
                // it on the cancel return and on errors as well, keeping the lines already
                // written.
                using (StreamWriter writer = new StreamWriter(sFile))
                {
                    foreach (DataRow row in ACOData.Rows)
                    {
                        if (Canceled)
                        {
                            DoLog("Warning", "Operation Canceled");
                            ReportProgress(100, "Operation Canceled");
                            return;
                        }
                        // Check is compared as text, so only the value 1 passes; 0 and DBNull are
                        // skipped.
                        if (Convert.ToString(row["Check"]) != "1")
                            continue;
                        List<string> fields = new List<string>();
                        // Writes only the first FIELD_COUNT columns, Extension through
                        // CQ_UserRingTime; Check and Type are left out.
                        for (int i = 0; i < ACODataDataTable.FIELD_COUNT; i++)
                        {
                            // Convert.ToString turns DBNull into an empty string, so GetCsvField
                            // always gets a string here.
                            fields.Add(GetCsvField(Convert.ToString(row[i])));
                        }
                        writer.WriteLine(string.Join(",", fields.ToArray()));
                        nExported++;
                    }
                }
            }
            catch (Exception e)
            {
                DoLog("Error", "Cannot write " + sFile + ". " + e.Message);
                // A failed write is flagged as canceled, as in Load, and no summary rows are
                // added.
                Canceled = true;
                ReportProgress(100, "Export failed");
                return;
            }

            Summary.AddSummaryRow("PCM export file", sFile, "");
            Summary.AddSummaryRow("Extensions exported", nExported.ToString(), "");
            DoLog("Info", "Exported " + nExported + " extension(s).");
            ReportProgress(100, "Export complete");
        }

        /// <summary>
        /// A field for a CSV line: quoted, with each quote doubled, when it holds a comma or a quote; else as
        /// it is. GetNextCsvField reads it back.
        /// </summary>
        public string GetCsvField(string sField)
        {
            // Text with neither a comma nor a quote, such as 1234, is returned as it is. The text
            // say "hi", ok becomes "say ""hi"", ok".
            if (sField.IndexOf(',') < 0 && sField.IndexOf('"') < 0)
                return sField;
            return "\"" + sField.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// The first field of a CSV line, which is cut from the line; null once the line is used up.
        /// </summary>
        public string GetNextCsvField(ref string line)
        {
            // A null line means the previous call used up the last field.
            if (line == null)
                return null;

            StringBuilder field = new StringBuilder();
            int i = 0;
            // A quoted field is read up to its closing quote. Afterwards i rests on that quote, or
            // on the line's end when there is none.
            if (line.StartsWith("\""))
            {
                for (i = 1; i < line.Length; i++)
                {
                    // For a doubled quote, this steps past the first quote, and the second one is
                    // appended as a single quote.
                    if (line[i] == '"' && i + 1 < line.Length && line[i + 1] == '"')
                        i++;
                    else if (line[i] == '"')
                        break;
                    field.Append(line[i]);
                }
            }
            // The field ends at the first comma from i on. For a quoted field, any text between
            // the closing quote and that comma is dropped.
            int comma = line.IndexOf(',', i);
            // i stays 0 only for an unquoted field, which is the text up to the comma, or the
            // whole line.
            if (i == 0)
                field.Append(comma < 0 ? line : line.Substring(0, comma));
            // The text after the comma becomes the rest of the line. With no comma the line
            // becomes null, so the next call returns null. Tracing "a,""b""",c gives a,"b" and
            // leaves c; a line ending in a comma yields a last, empty field.
            line = comma < 0 ? null : line.Substring(comma + 1);
            return field.ToString();
        }

        public class LogDataTable : DataTable
        {
            public LogDataTable()
            {
                TableName = "Log";
                Columns.Add("Severity", typeof(string));
                Columns.Add("Description", typeof(string));
            }

            public int Count
            {
                get { return Rows.Count; }
            }

            public DataRow AddLogRow(string Severity, string Description)
            {
                return Rows.Add(Severity, Description);
            }
        }

        public class SummaryDataTable : DataTable
        {
            public SummaryDataTable()
            {
                TableName = "Summary";
                Columns.Add("ItemName", typeof(string));
                Columns.Add("ItemValue", typeof(string));
                Columns.Add("ItemValue2", typeof(string));
            }

            public DataRow AddSummaryRow(string ItemName, string ItemValue, string ItemValue2)
            {
                return Rows.Add(ItemName, ItemValue, ItemValue2);
            }
        }

        /// <summary>
        /// A row per extension: the extension, where its data came from, its EX_ (extension), US_ (user) and
        /// CQ_ (queue) fields, the tick, and its type. Column n is field n of a CSV line.
        /// </summary>
        public class ACODataDataTable : DataTable
        {
            /// <summary>
            /// Equals the length of FIELDS, so Export writes every named field and neither Check
            /// nor Type.
            /// </summary>
            public const int FIELD_COUNT = 24;

            private static readonly string[] FIELDS =
            {
                "Extension", "DataFrom", "EX_Type", "EX_PhoneType", "EX_Location", "US_Name", "US_FullName",
                "US_NoAnswerTime", "US_VoiceMailEmail", "US_TwinForwarded", "US_TwinMobileNumber", "US_TwinTimeProfile",
                "US_TwinningType", "US_ContactsList", "US_UserRightsTimeProfile", "US_OutOfHoursUserRights",
                "US_AssignedPackage", "US_UniqueIdentity", "US_PhoneNumber", "CQ_QueueName", "CQ_VMEmail", "CQ_RingType",
                "CQ_MemberExt", "CQ_UserRingTime"
            };

            public ACODataDataTable()
            {
                TableName = "ACOData";
                foreach (string field in FIELDS)
                {
                    // Every field column defaults to an empty string, so a new row holds ""
                    // instead of DBNull in each field that Load does not fill.
                    Columns.Add(field, typeof(string)).DefaultValue = string.Empty;
                }
                // An int column: 1 marks a row for export, and 0, the default, leaves it out.
                Columns.Add("Check", typeof(int)).DefaultValue = 0;
                Columns.Add("Type", typeof(string)).DefaultValue = string.Empty;
            }

            /// <summary>
            /// The arguments go in column order, so they must stay aligned with FIELDS followed by
            /// Check and Type.
            /// </summary>
            public DataRow AddACODataRow(string Extension, string DataFrom, string EX_Type, string EX_PhoneType,
                string EX_Location, string US_Name, string US_FullName, string US_NoAnswerTime, string US_VoiceMailEmail,
                string US_TwinForwarded, string US_TwinMobileNumber, string US_TwinTimeProfile, string US_TwinningType,
                string US_ContactsList, string US_UserRightsTimeProfile, string US_OutOfHoursUserRights,
                string US_AssignedPackage, string US_UniqueIdentity, string US_PhoneNumber, string CQ_QueueName,
                string CQ_VMEmail, string CQ_RingType, string CQ_MemberExt, string CQ_UserRingTime, int Check, string Type)
            {
                return Rows.Add(Extension, DataFrom, EX_Type, EX_PhoneType, EX_Location, US_Name, US_FullName,
                    US_NoAnswerTime, US_VoiceMailEmail, US_TwinForwarded, US_TwinMobileNumber, US_TwinTimeProfile,
                    US_TwinningType, US_ContactsList, US_UserRightsTimeProfile, US_OutOfHoursUserRights, US_AssignedPackage,
                    US_UniqueIdentity, US_PhoneNumber, CQ_QueueName, CQ_VMEmail, CQ_RingType, CQ_MemberExt, CQ_UserRingTime,
                    Check, Type);
            }
        }
    }
}
