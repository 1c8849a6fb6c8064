/*
 * Loads every report definition XML file in a folder into one DataSet and answers questions about
 * reports, their tables, worksheets, displays and FID rows. The constructor reads each *.xml file
 * with schema validation and merges a file only if validation raised no error. Errors from all
 * files build up for GetParsingErrors. The merged data holds the tables named by the constants
 * below, and their rows are tied to a report through name columns. Each query walks one table,
 * compares cell text case-sensitively and takes the first matching row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Data;

namespace Galdevia.ProVision.ReportHub.Data
{
    public class ReportHubAdapter
    {
        /// <summary>
        /// Each query looks up m_reportData.Tables by one of these names. The indexer gives null
        /// for a name that is absent, so the query then fails with a null reference.
        /// </summary>
        private const String REPORT_TABLE = "Report";
        private const String TABLE_TABLE = "Table";
        private const String WS_TABLE = "WorkSheet";
        private const String DISP_TABLE = "Display";
        private const String FID_TABLE = "FID";

        // Report Fields
        private const String REPORT_NAME_CLMN = "ReportName";
        /// <summary>
        /// Report rows are keyed by Name. Rows in the other tables point at their report through
        /// ReportName.
        /// </summary>
        private const String NAME_CLMN = "Name";
        private const String DESC_CLMN = "Description";
        private const String TEMPLATE_CLMN = "TemplateFile";

        // Worksheet fields
        private const String WS_NAME_CLMN = "WorkSheetName";

        // Table Fields
        private const String SORT_TYPE_CLMN = "SortType";
        private const String SORT_FID_CLMN = "SortFID";
        private const String OPTIONAL = "Optional";

        // Device field
        private const String DEVICE_CLMN = "DeviceType";

        // Note Worksheet
        private const String NOTE_WS_CLMN = "NoteWorkSheet";

        // Customer Name Worksheet
        private const String CUSTOMER_WS_CLMN = "CustomerWorkSheet";

        /// <summary>
        /// Cleared by the validation handler. The constructor sets it back to true before each
        /// file, so one bad file does not block the next.
        /// </summary>
        private bool m_bValid;

        /// <summary>
        /// Runs for each schema validation message on the current file. The sender is the reader,
        /// and its BaseURI names the file in the recorded error.
        /// </summary>
        public void ReportHubValidationEventHandler(object sender, ValidationEventArgs args)
        {
            XmlReader reader = (XmlReader)sender;
            m_listErrors.Add(String.Format("{0}\n{1}", reader.BaseURI, args.Message));
            m_bValid = false;
        }


        private DataSet m_reportData = new DataSet();
        private List<String> m_listErrors= new List<string>();
        /// <summary>
        /// TableName and DisplayFID, together with the report and worksheet names, pick one FID row
        /// in GetFIDData.
        /// </summary>
        private const String TABLE_NAME_CLMN = "TableName";
        private const String FID_NAME_CLMN = "DisplayFID";

        public ReportHubAdapter(String sPath, bool bACOMTLicensed)
        {
            DirectoryInfo di = new DirectoryInfo(sPath);
            // Only the top level of the folder is searched. The file system decides the order, and
            // that order decides which row the first-match queries see when two files use the same
            // report name.
            FileInfo[] afi = di.GetFiles("*.xml");
            foreach (FileInfo fi in afi)
            {
                if( (fi.Name == "ACOMT Users Helper Report.xml")  && (bACOMTLicensed == false))
                    continue;   // Do not add ACOM Users Report when no ACOM Lic.

                DataSet currentData = new DataSet();
                XmlTextReader xtr = new XmlTextReader(fi.FullName);

                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs are ignored. Schemas named by schemaLocation attributes or placed inline in
                // the file are loaded and enforced.
                settings.DtdProcessing = DtdProcessing.Ignore; 
                settings.ValidationType = ValidationType.Schema;
                settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessSchemaLocation | XmlSchemaValidationFlags.ProcessInlineSchema;
                settings.ValidationEventHandler += new ValidationEventHandler(ReportHubValidationEventHandler);
                XmlReader reader = XmlReader.Create(fi.FullName, settings);
                m_bValid = true;
                // ReadXml builds tables from the document. A file that is not well-formed raises
                // an XmlException, which this constructor does not catch.
                currentData.ReadXml(reader);
                reader.Close();

                // Merge adds the rows to tables of the same name, so several files extend one
                // shared Report table.
                if( m_bValid == true)
                      m_reportData.Merge(currentData);
            }
        }
        /// <summary>
        /// Returns null when there are no errors. Otherwise it returns the entries joined by
        /// newlines, without a trailing newline.
        /// </summary>
        public String GetParsingErrors()
        {
            if (m_listErrors.Count == 0)
                return (null);

            String sRet = "";
            foreach (String sErr in m_listErrors)
            {
                sRet += sErr;
                sRet += "\n";
            }
            sRet = sRet.TrimEnd('\n');
            return (sRet);
        }

        /// <summary>
        /// Report names in merged row order, duplicates included.
        /// </summary>
        public List<String> Reports()
        {
            List<String> listReports = new List<String>();

            foreach (DataRow report in m_reportData.Tables[REPORT_TABLE].Rows)
            {
                listReports.Add(report[NAME_CLMN].ToString());
            }

            return (listReports);
        }

        public List<String> Tables(String sReport)
        {
            List<String> listTables = new List<String>();

            foreach (DataRow table in m_reportData.Tables[TABLE_TABLE].Rows)
            {
                if (table[REPORT_NAME_CLMN].ToString() == sReport)
                    listTables.Add(table[NAME_CLMN].ToString());
            }

            return (listTables);
        }
        /// <summary>
        /// Reads three Report columns whose names the caller passes. It returns false when the
        /// report is missing or the cell column is empty, and then leaves the worksheet and title
        /// outputs unchanged. sTitleCell is written only when sTitleCellName is non-empty. A column
        /// name that the Report table lacks makes the DataRow indexer throw ArgumentException.
        /// </summary>
        public bool Details(String sReportName,  String sCellName, String sWorksheetName, String sTitleCellName,
            ref String sCell, ref String sWorkSheet, ref String sTitleCell)
        {
            sCell = GetReportField(sReportName, sCellName);
            if( String.IsNullOrEmpty( sCell))
                return (false);
            sWorkSheet = GetReportField(sReportName, sWorksheetName);
            if (!String.IsNullOrEmpty(sTitleCellName))
                sTitleCell = GetReportField(sReportName, sTitleCellName);
            return (true);
        }
        public List<String> WorkSheets(String sReport)
        {
            List<String> listWorkSheets = new List<String>();

            foreach (DataRow ws in m_reportData.Tables[WS_TABLE].Rows)
            {
                if (ws[REPORT_NAME_CLMN].ToString() == sReport)
                    listWorkSheets.Add(ws[NAME_CLMN].ToString());
            }
            return (listWorkSheets);
        }

        /// <summary>
        /// Returns null when no report has this name. An empty cell gives an empty string, because
        /// DBNull.ToString returns one.
        /// </summary>
        public String GetDescription(String sReportName)
        {
            foreach (DataRow report in m_reportData.Tables[REPORT_TABLE].Rows)
            {
                if (report[NAME_CLMN].ToString() == sReportName)
                    return (report[DESC_CLMN].ToString());
            }
            return (null);
        }
        public String GetTemplate(String sReportName)
        {
            foreach (DataRow report in m_reportData.Tables[REPORT_TABLE].Rows)
            {
                if (report[NAME_CLMN].ToString() == sReportName)
                    return (report[TEMPLATE_CLMN].ToString());
            }
            return (null);
        }

        /// <summary>
        /// Takes the first report row with this name. The field name picks the column at run time.
        /// </summary>
        private String GetReportField(String sReportName, String sFieldName)
        {
            foreach (DataRow report in m_reportData.Tables[REPORT_TABLE].Rows)
            {
                if (report[NAME_CLMN].ToString() == sReportName)
                {
                    return(report[sFieldName].ToString());
                }
            }
            return (null);
        }


        /// <summary>
        /// All Display rows for the report and worksheet, in row order. The list is empty when none
        /// match.
        /// </summary>
        public List<DataRow> GetDisplayData(String sReport, String sWorkSheet)
        {
            List<DataRow> displays = new List<DataRow>();

            foreach (DataRow display in m_reportData.Tables[DISP_TABLE].Rows)
            {
                if (display[REPORT_NAME_CLMN].ToString() == sReport &&
                    display[WS_NAME_CLMN].ToString() == sWorkSheet)
                    displays.Add(display);
            }

            return (displays);
        }

        /// <summary>
        /// Returns the first FID row that matches all four keys, or null. sFID is compared as text,
        /// so its spelling must match the file exactly.
        /// </summary>
        public DataRow GetFIDData(String sReport, String sWorkSheet, String sTable, String sFID)
        {

            foreach (DataRow display in m_reportData.Tables[FID_TABLE].Rows)
            {
                if ( (display[REPORT_NAME_CLMN].ToString() == sReport) &&
                    (display[WS_NAME_CLMN].ToString() == sWorkSheet) &&
                    display[TABLE_NAME_CLMN].ToString() == sTable &&
                    display[FID_NAME_CLMN].ToString() == sFID)
                    return (display);
            }

            return (null);
        }

        /// <summary>
        /// Sort type from the first matching Table row. Returns null when the report has no table
        /// by this name.
        /// </summary>
        public String GetSortType(String sReport, String sTable)
        {
            foreach (DataRow row in m_reportData.Tables[TABLE_TABLE].Rows)
            {
                if (row[REPORT_NAME_CLMN].ToString() == sReport &&
                    row[NAME_CLMN].ToString() == sTable)
                    return (row[SORT_TYPE_CLMN].ToString());
            }
            return (null);
        }

        /// <summary>
        /// Uses the same match as GetSortType but reads SortFID.
        /// </summary>
        public String GetSortFID(String sReport, String sTable)
        {
            foreach (DataRow row in m_reportData.Tables[TABLE_TABLE].Rows)
            {
                if (row[REPORT_NAME_CLMN].ToString() == sReport &&
                    row[NAME_CLMN].ToString() == sTable)
                    return (row[SORT_FID_CLMN].ToString());
            }
            return (null);
        }

        /// <summary>
        /// A table counts as optional only when its Optional cell reads exactly TRUE. Lowercase
        /// true, an empty cell, a missing Optional column and an unknown table all give false.
        /// </summary>
        public bool IsOptional(String sReport, String sTable)
        {
            foreach (DataRow row in m_reportData.Tables[TABLE_TABLE].Rows)
            {
                if (row[REPORT_NAME_CLMN].ToString() == sReport &&
                    row[NAME_CLMN].ToString() == sTable)
                {
                    try
                    {
                        if (String.IsNullOrEmpty(row[OPTIONAL].ToString()))
                            return (false);
                    }
                    catch
                    {
                        // Missing optional element => Not Optional
                        return (false);
                    }
                    return (row[OPTIONAL].ToString() == "TRUE");
                }
            }
            return (false);
        }

        /// <summary>
        /// Splits the DeviceType cell on commas without trimming, so "A, B" gives "A" and " B", and
        /// an empty cell gives one empty string. Returns null when the report is not found.
        /// </summary>
        public String[] GetDeviceTypes(String sReportName)
        {
            foreach (DataRow report in m_reportData.Tables[REPORT_TABLE].Rows)
            {
                if (report[NAME_CLMN].ToString() == sReportName)
                    return (report[DEVICE_CLMN].ToString().Split(','));
            }
            return (null);
        }

        /// <summary>
        /// Returns false when the report's NoteWorkSheet column is missing or empty. Returns true
        /// when no report has this name.
        /// </summary>
        public bool CanNote(String sReportName)
        {
            foreach (DataRow report in m_reportData.Tables[REPORT_TABLE].Rows)
            {
                if (report[NAME_CLMN].ToString() == sReportName)
                {
                    try
                    {
                        return (!String.IsNullOrEmpty(report[NOTE_WS_CLMN].ToString()));
                    }                    
                    catch (ArgumentException)
                    {
                        // Missing NoteWorkSheet element
                        return(false);
                    }           
                    
                }
            }
            return (true);
        }
        /// <summary>
        /// Follows the same rules as CanNote but reads CustomerWorkSheet.
        /// </summary>
        public bool CanCustomerName(String sReportName)
        {
            foreach (DataRow report in m_reportData.Tables[REPORT_TABLE].Rows)
            {
                if (report[NAME_CLMN].ToString() == sReportName)
                {
                    try
                    {
                        return (!String.IsNullOrEmpty(report[CUSTOMER_WS_CLMN].ToString()));
                    }
                    catch (ArgumentException)
                    {
                        // Missing CustomerWorkSheet element
                        return (false);
                    }

                }
            }
            return (true);
        }

    }

}
