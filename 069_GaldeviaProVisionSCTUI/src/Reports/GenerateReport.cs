/*
 * Builds the SCT report as a Word document, as a PDF exported from that document, or as an Excel
 * workbook, and then opens the result in the default editor. A caller sets the project, customer,
 * config and description properties on the shared Instance, subscribes to ProgressChanged and
 * calls PerformReportGeneration. Word and PDF share GenerateBaseReport, which opens a template and
 * runs GenerateSCTReport to write the cover, contents, summary, per-topic step details and an
 * appendix. Excel output is handed to ExcelReport, which receives the same progress handlers.
 * Ready flags make later requests reopen the saved file until ResetReportGeneratedFlags clears
 * them. The stop flag and the error text are shared state that other callers can set and read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;

using Galdevia.ProVision.SCT.Data;
using Galdevia.ProVision.SCT.Model;
using System.ComponentModel;
using System.Reflection;

namespace Galdevia.ProVision.SCT.UI.Reports
{
    /// <summary>
    /// One report builder whose settings, flags and saved paths live in instance fields, so they
    /// persist from one report request to the next.
    /// </summary>
    public class GenerateReport
    {
        //  Word/Pdf/Excel Report flags
        private bool m_isWordReportReady;
        /// <summary>
        /// These flags and the Word flag above are set once a report has been produced.
        /// PerformReportGeneration reads the Word and PDF flags, and DisplayExcelReport reads the
        /// Excel flag itself.
        /// </summary>
        private bool m_isPdfReportReady;
        private bool m_isExcelReportReady;

        //  Report instances
        private WordReport m_WordReport;
        /// <summary>
        /// Kept between calls so an already built workbook can be shown again through DisplayOnly
        /// without building it again.
        /// </summary>
        private ExcelReport m_ExcelReport;

        #region Data Members

        //  Report Generation
        private string[] excelTableName = { "COVER", "SUMMARY", "STATUS CHECK", "PLATFORM CHECK"
                                            , "ALARMS AND FAILURES CHECK", "SECURITY CHECK", "ETHERNET CHECK" };
        /// <summary>
        /// Gives a width of 85 for each of the five check sheets. COVER and SUMMARY have no entry
        /// here.
        /// </summary>
        private Dictionary<string, int> dictExcelCategoryCharsPerRow = new Dictionary<string, int>()
        {
            { "STATUS CHECK", 85 },
            { "PLATFORM CHECK", 85 },
            { "ALARMS AND FAILURES CHECK", 85 },
            { "SECURITY CHECK", 85 },
            { "ETHERNET CHECK", 85 }
        };
        /// <summary>
        /// Null until a caller assigns it. The appendix pass in GenerateSCTReport looks up every
        /// step whose table has more than 10 rows, and writes overflow rows only for steps found as
        /// keys here.
        /// </summary>
        private Dictionary<string, string> m_dictAppendixBookmarks;

        /// <summary>
        /// Cooperative cancel flag, cleared at the start of each PerformReportGeneration. The
        /// report loops test it between topics and steps and skip the remaining work while it is
        /// true.
        /// </summary>
        private bool reportGenerationStopped;
        /// <summary>
        /// Failure text for the caller. It is emptied at the start of each PerformReportGeneration
        /// and filled by the catch blocks of the Word building steps.
        /// </summary>
        private string m_reportGenerationError;

        //  Word Report
        string m_Config;
        /// <summary>
        /// The project name feeds the cover header and the template lookup in GetTempFile. Together
        /// with m_Config it also feeds the name of the saved Word or PDF file.
        /// </summary>
        string m_ProjectName;
        string m_CustomerName;
        string m_ProjectDescription;
        /// <summary>
        /// Paths of saved output. DisplayOnly reopens these and throws when the one it needs is
        /// still null or empty.
        /// </summary>
        private string m_wordReportFilePath;
        private string m_pdfReportFilePath;

        // Log DataGrid View Parameter
        DataGridView[] m_LogDataGridView;

        // Object type parameters for word functions
        object[] parameters = null;

        #endregion

        #region Singleton Implementation

        /// <summary>
        /// Created when the class is first used; callers reach this one instance and its fields
        /// through Instance.
        /// </summary>
        private static readonly GenerateReport mInstance = new GenerateReport();

        public static GenerateReport Instance
        {
            get
            {
                return mInstance;
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Raised from ReportGenerationProgress with a null sender. Handlers attached here before
        /// an Excel build are also passed on to that ExcelReport.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;

        public string ProjectName
        {
            get
            {
                return m_ProjectName;
            }
            set
            {
                m_ProjectName = value;
            }
        }
        public string CustomerName
        {
            get
            {
                return m_CustomerName;
            }
            set
            {
                m_CustomerName = value;
            }
        }
        public string ConfigName
        {
            get
            {
                return m_Config;
            }
            set
            {
                m_Config = value;
            }
        }
        public string ProjectDescription
        {
            get
            {
                return m_ProjectDescription;
            }
            set
            {
                m_ProjectDescription = value;
            }
        }
        public bool IsWordReportReady
        {
            get
            {
                return m_isWordReportReady;
            }
        }
        public bool IsPdfReportReady
        {
            get
            {
                return m_isPdfReportReady;
            }
        }
        public bool IsExcelReportReady
        {
            get
            {
                return m_isExcelReportReady;
            }
        }
        public DataGridView[] LogDataGridView
        {
            get
            {
                return m_LogDataGridView;
            }
            set
            {
                m_LogDataGridView = value;
            }
        }
        /// <summary>
        /// Reads and writes lock on this instance. GenerateSCTReport also reads the backing field
        /// directly in several places.
        /// </summary>
        public bool ReportGenerationStopped
        {
            get
            {
                lock (this)
                {
                    return reportGenerationStopped;
                }
            }
            set
            {
                lock (this)
                {
                    reportGenerationStopped = value;
                }
            }
        }
        /// <summary>
        /// Written from catch blocks during generation and read by the caller afterwards, with the
        /// same lock as the stop flag.
        /// </summary>
        public string ReportGenerationError
        {
            get
            {
                lock (this)
                {
                    return m_reportGenerationError;
                }
            }
            set
            {
                lock (this)
                {
                    m_reportGenerationError = value;
                }
            }
        }
        /// <summary>
        /// Returns the live array, so a caller's changes affect this instance. Its length of 7 is
        /// also the final progress value that GenerateSCTReport reports.
        /// </summary>
        public string[] ReportTables
        {
            get
            {
                return excelTableName;
            }
        }
        /// <summary>
        /// Returns the live dictionary instance, not a copy.
        /// </summary>
        public Dictionary<string, int> DictExcelCategoryCharsPerRow
        {
            get
            {
                return dictExcelCategoryCharsPerRow;
            }
        }
        public Dictionary<string, string> DictAppendixBookmarks
        {
            get
            {
                return m_dictAppendixBookmarks;
            }
            set
            {
                m_dictAppendixBookmarks = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clears the stop flag and the error text, then dispatches on rptType. For Word and PDF
        /// the ready flag chooses between a full rebuild and reopening the saved file. Excel always
        /// goes to DisplayExcelReport, which makes that choice itself. Any other report type does
        /// nothing.
        /// </summary>
        public void PerformReportGeneration(SCTReportType rptType)
        {
            this.ReportGenerationStopped = false;
            this.ReportGenerationError = string.Empty;

            switch (rptType)
            {
                case SCTReportType.WordReport:
                {
                    if (!IsWordReportReady)
                        DisplayWordReport();
                    else
                        DisplayOnly(SCTReportType.WordReport);
                    break;

                }
                case SCTReportType.PdfReport:
                    {
                        if (!IsPdfReportReady)
                            DisplayPdfReport();
                        else
                            DisplayOnly(SCTReportType.PdfReport);
                        break;
                    }

                case SCTReportType.ExcelReport:
                    {
                        DisplayExcelReport();
                        break;
                    }

                default:
                    break;
            }
        }

        /// <summary>
        /// Makes the next request of every type build again. The saved paths and m_ExcelReport are
        /// left unchanged.
        /// </summary>
        public void ResetReportGeneratedFlags()
        {
            m_isWordReportReady = false;
            m_isPdfReportReady = false;
            m_isExcelReportReady = false;
        }

        /// <summary>
        /// progressInfo is used as a composite format string filled from args, and nothing is
        /// formatted when no handler is attached. The values passed are step counters rather than
        /// percentages: 1 for the cover, 2 for the contents, then one per topic.
        /// </summary>
        public void ReportGenerationProgress(int progressValue, string progressInfo, params object[] args)
        {
            if (ProgressChanged != null)
            {
                string strProgressInfo = string.Format(progressInfo, args);
                ProgressChanged(null, new System.ComponentModel.ProgressChangedEventArgs(progressValue, strProgressInfo));
            }
        }

        /// <summary>
        /// Cuts everything up to and including the character after "default.px" (10 characters plus
        /// one), then removes the .prj, .swi and .cfg extensions. For example,
        /// "default.px\Site1.cfg" gives index 0 and a substring from position 11, "Site1.cfg",
        /// which becomes "Site1".
        /// </summary>
        public string GetSelectedConfig(string mConfig)
        {
            // When "default.px" is absent, IndexOf returns -1 and the cut starts at position 10.
            int index = mConfig.IndexOf("default.px");
            return mConfig.Substring(index + 11, mConfig.Length - (index + 11)).Replace(".prj","").Replace(".swi","").Replace(".cfg","");
        }

        /// <summary>
        /// Starts Word, creates a document from the project template and sets portrait orientation
        /// and margins. It fills the content through ProcessWordData and justifies every paragraph.
        /// Last, it sets Saved and UserControl to true through late-bound reflection.
        /// </summary>
        private void GenerateBaseReport()
        {
            m_WordReport = new WordReport();
            // Missing.Value stands in for optional COM arguments, such as the three unused
            // arguments of Documents.Add below.
            m_WordReport.Missing = Missing.Value;

            // Create necessary word objects
            m_WordReport.WordApplication = new Microsoft.Office.Interop.Word.Application();

            // Get template
            string fileName = m_WordReport.GetTempFile(m_ProjectName);
            object templateFileName = fileName;
            if (fileName == null)
            {
                MessageBox.Show("Error: MS Word failed to get report template.");
            }

            // Check if the process was created
            if (m_WordReport.WordApplication == null)
            {
                MessageBox.Show("Error: MS Word could not be started.");
            }

            // Setup Word document and open report template
            m_WordReport.WordDocument = m_WordReport.WordApplication.Documents.Add
                (ref templateFileName, ref m_WordReport.Missing, ref m_WordReport.Missing, ref m_WordReport.Missing);

            //  set report orientation
            m_WordReport.WordDocument.PageSetup.Orientation = Microsoft.Office.Interop.Word.WdOrientation.wdOrientPortrait;

            //  set report margins
            m_WordReport.WordDocument.PageSetup.TopMargin = 50;
            m_WordReport.WordDocument.PageSetup.BottomMargin = 50;
            m_WordReport.WordDocument.PageSetup.LeftMargin = 60;
            m_WordReport.WordDocument.PageSetup.RightMargin = 80;

            //  start word processing
            WordCallback CallBack = new WordCallback(ProcessWordData);
            // The callback runs synchronously on this thread, so justification and the Saved step
            // below run only after all content has been written.
            CallBack();

            //  align all text
            m_WordReport.WordDocument.Paragraphs.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphJustify;

            // Mark document as saved, so that user does not get a prompt to save on closing
            parameters = new object[1];
            // The same one-element array is reused for both late-bound property sets.
            parameters[0] = true;
            m_WordReport.WordDocument.GetType().InvokeMember("Saved", BindingFlags.SetProperty, null, m_WordReport.WordDocument, parameters);

            // Give control back to the user
            parameters[0] = true;
            m_WordReport.WordDocument.GetType().InvokeMember("UserControl", BindingFlags.SetProperty, null, m_WordReport.WordDocument, parameters);
        }

        /// <summary>
        /// Wraps the whole content pass. Any exception is shown to the user, stored as
        /// ReportGenerationError, and ends the Word session through Exit. It is not rethrown, so
        /// GenerateBaseReport goes on with its remaining steps.
        /// </summary>
        private void ProcessWordData()
        {
            try
            {
                GenerateSCTReport();
            }
            catch (Exception ex)
            {
                WindowHelper.DisplayError(ex.Message);
                GenerateReport.Instance.ReportGenerationError = string.Format("Cannot open Word file.\n\n{0}", ex.Message);
                m_WordReport.Exit("Failed to display MS Word report.");
            }
        }

        /// <summary>
        /// Writes the body in a fixed order: cover, table of contents, executive summary, one
        /// section per topic with its steps, an appendix for overflow rows, page numbers, and a
        /// contents refresh. The two lists record which topics and steps had tables cut at 10 rows,
        /// so the appendix pass revisits only those. i serves both as the progress value and as the
        /// topic counter.
        /// </summary>
        private void GenerateSCTReport()
        {
            int i = 0;
            List<string> lstDetailedRptTopicsWithRemainingData = new List<string>();
            List<string> lstDetailedRptStepsWithRemainingData = new List<string>();
            DataTable dtbTempMax = new DataTable();
            string strRecord = string.Empty;

            //  cover page
            if (!SetCoverPage())
            {
                // The helper has already set the error text. Exit ends the Word session and
                // nothing more is written.
                m_WordReport.Exit("Failed to set data in Word report.");
                return;
            }

            //  content page
            if (!SetContentPage())
            {
                m_WordReport.Exit("Failed to set data in Word report.");
                return;
            }

            //  restart bookmark for Executive Summary for word report only
            m_WordReport.ResetBookMarkedCounter();

            //  summary
            if (CMTables.ReportData.ExecutiveSummary.Rows.Count > 0)
            {
                // Progress starts at 2 only when a summary exists; otherwise the topic counter
                // starts at 0.
                i = 2;
                ReportGenerationProgress(i, "Summary");

                //  set header info
                string strSummaryInfoText = XmlHelper.GetExecutiveSummary();

                m_WordReport.SetIndexedHeaderText
                ("Executive Summary", true, false, 12, 1, Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphLeft);
                m_WordReport.SetDescriptiveText(strSummaryInfoText);
                m_WordReport.SetSummary(CMTables.ReportData.ExecutiveSummary);
            }

            // Topics are loaded once; later reports reuse the list already in XmlHelper.Topics.
            if (XmlHelper.Topics.Count == 0)
                XmlHelper.ReadAllTopics();

            //  detailed report header and paragraph
            string strDetailedInfoText = XmlHelper.GetDetailedReportText();
            m_WordReport.SetIndexedHeaderText
                ("Detailed Report", true, false, 12, 1, Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphLeft);
            m_WordReport.SetDescriptiveText(strDetailedInfoText);

            //  let's go for the details
            foreach (string topicName in XmlHelper.Topics)
            {
                // Initial Setup gets no section. Because continue skips the increment at the
                // bottom of the loop, it does not advance i.
                if (topicName == "Initial Setup")
                    continue;

                //  set topic as individual header for every topic
                m_WordReport.SetIndexedHeaderText
                    (topicName, false, false, 12, 1, Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphLeft);

                // After a stop request the topic header above is still written, but the
                // description and steps are skipped. i still increments.
                if (!Instance.reportGenerationStopped)
                {
                    //  update progress info
                    ReportGenerationProgress(i, topicName);

                    //  get feature description from xml
                    string strFeatureInfoText = XmlHelper.GetFeatureDescriptionForTopic(topicName);
                    if (strFeatureInfoText != null && strFeatureInfoText.Length != 0)
                    {
                        //  set Feature Status InfoText
                        m_WordReport.SetHeaderText
                            ("Feature Description", false, 12, 1, Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphLeft);
                        m_WordReport.SetDescriptiveText(strFeatureInfoText);
                    }

                    // Fills the shared XmlHelper.Steps list for this topic, and the loop below
                    // reads that list, so it is reloaded for each topic.
                    XmlHelper.ReadStepsForTopic(topicName);

                    //  let's go for the step reports
                    foreach (string step in XmlHelper.Steps)
                    {
                        // Each step is matched to its run-state row case-insensitively.
                        // FirstOrDefault yields null when the step has no row, which the code
                        // treats as not executed.
                        if (!Instance.reportGenerationStopped)
                        {
                            //  evaluate if step is executed

                            var stepSuccess = (from steps in CMTables.ReportData.StepRunState
                                               where steps.Step.ToLower() == step.ToLower() // for issue #484
                                               select new
                                               {
                                                   success = steps.Success
                                               }).FirstOrDefault();
                            
                            // Executed and unexecuted steps differ only in the third argument of
                            // the header call, which is true here.
                            if (stepSuccess != null)
                            {
                                m_WordReport.SetIndexedHeaderText
                                    (step, false, true, 10, 1, Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphLeft);
                            }
                            else
                                m_WordReport.SetIndexedHeaderText
                                    (step, false, false, 10, 1, Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphLeft);

                            //  set Step Description for every step in this topic
                            string strStepDescriptionText = XmlHelper.GetDescriptionForStep(topicName, step);
                            // The description is written for executed and unexecuted steps alike,
                            // and only when it is not empty.
                            if (strStepDescriptionText != null && strStepDescriptionText != string.Empty)
                            {
                                m_WordReport.SetDescriptiveText(strStepDescriptionText);
                            }

                            //  check if step was considered for execution based on step run data
                            //  if step is not executed, no sql is executed for the step so no table or execution status should be displayed
                            if (stepSuccess == null)
                            {
                                //  set execution status to not executed
                                m_WordReport.SetHeaderText
                                    ("Execution Status: Step Not Executed", false, 9, 1, Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphLeft);
                            }
                            else
                            {
                                // Success is compared as text against the enum names. NoRow gets
                                // only a status line and Yes also gets tables. Any other value
                                // gets neither, but still reaches the recommendation below.
                                if (stepSuccess.success == SCTSuccess.NoRow.ToString())
                                {
                                    //  set execution status to no records
                                    m_WordReport.SetHeaderText
                                        ("Execution Status: No Records", false, 9, 1, Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphLeft);
                                }

                                if (stepSuccess.success == SCTSuccess.Yes.ToString())
                                {
                                    //  set execution status to step successful
                                    m_WordReport.SetHeaderText
                                        ("Execution Status: Step Successful", false, 9, 1, Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphLeft);

                                    //  if there is/are table(s), set all data in table
                                    foreach (DataTable dtb in CMTables.CMTableData.GetTableDataForStep(topicName, step))
                                    {
                                        // Tables without rows are skipped entirely and leave no
                                        // trace in the report.
                                        if (dtb.Rows.Count > 0)
                                        {
                                            //  limit rows in detailed report to 10, set remaining rows in appendix
                                            if (dtb.Rows.Count > 10)
                                            {
                                                // Clone copies the columns without the rows, so the
                                                // first 10 rows can be appended into a table of the
                                                // same shape. A 25-row table, for example, gives a
                                                // 10-row table here and the link text "Remaining 15
                                                // records".
                                                dtbTempMax = dtb.Clone();
                                                //  get first 10 rows and put in main detailed report
                                                (from row in dtb.Rows.Cast<DataRow>().Take(10)
                                                 select row).CopyToDataTable(dtbTempMax, LoadOption.PreserveChanges);
                                                m_WordReport.SetTableData(dtbTempMax);

                                                //  detailed report data has remaining data
                                                //  track this for inserting appendix data later
                                                strRecord = string.Format("Remaining {0} records", dtb.Rows.Count - dtbTempMax.Rows.Count);
                                                m_WordReport.SetPartialDataLinkText(strRecord, step, Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphRight);
                                                // Topics and steps are tracked by name only. During
                                                // the appendix pass, a step name recorded under one
                                                // topic therefore also matches a step of the same
                                                // name in any other listed topic.
                                                if (!lstDetailedRptTopicsWithRemainingData.Contains(topicName))
                                                    lstDetailedRptTopicsWithRemainingData.Add(topicName);
                                                if (!lstDetailedRptStepsWithRemainingData.Contains(step))
                                                    lstDetailedRptStepsWithRemainingData.Add(step);
                                            }
                                            else
                                            {
                                                //  10 rows or less, just display the table
                                                m_WordReport.SetTableData(dtb);
                                                // Only complete tables get this spacing; truncated
                                                // tables are followed by the link text instead.
                                                m_WordReport.SetEmptySpaces(0);
                                            }
                                        }
                                    }
                                }

                                //  set Recommendation Data for every step in this topic
                                string strRecommendationText = XmlHelper.GetRecommendationForStep(topicName, step);
                                // Only steps that have a run-state row reach this point, so
                                // unexecuted steps never show a recommendation.
                                if (strRecommendationText != null && strRecommendationText != string.Empty)
                                {
                                    m_WordReport.SetHeaderText
                                        ("Recommended Action", false, 10, 1, Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphLeft);
                                    m_WordReport.SetDescriptiveText(strRecommendationText);
                                }

                            }
                        }
                    }

                    //  reset flags
                    if (i + 1 > XmlHelper.Topics.Count && Instance.ReportGenerationStopped)
                        Instance.ReportGenerationStopped = false;
                }

                //  increment topic counter
                i++;
            }

            //  append remaining data as an appendix
            if (!Instance.ReportGenerationStopped)
            {
                //  add a new page just before appendix
                m_WordReport.SetPageBreak();
                // Two page breaks are inserted before the appendix heading.
                m_WordReport.SetPageBreak();

                ReportGenerationProgress(i, "Appendix A - Detailed Report: Remaining Table Data");

                //  insert appendix header and paragraph
                m_WordReport.SetIndexedHeaderText
                    ("Appendix A - Detailed Report: Remaining Table Data", true, false, 12, 1, Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphLeft);
                m_WordReport.SetDescriptiveText("This section contains the remaining set of records for the detailed report.");

                //  let's go for the details
                foreach (string topicName in XmlHelper.Topics)
                {
                    // Only topics that had at least one truncated table are revisited here.
                    if (lstDetailedRptTopicsWithRemainingData.Contains(topicName))
                    {
                        // A stop ends the topic loop. The matching check inside the step loop ends
                        // only the current topic, and this check then ends the rest.
                        if (Instance.reportGenerationStopped)   //check for exit after every major task
                            break;

                        //  no need to repeat topic data, we know this already has remaining data

                        XmlHelper.ReadStepsForTopic(topicName);

                        //  let's go for the step reports
                        foreach (string step in XmlHelper.Steps)
                        {
                            if (lstDetailedRptStepsWithRemainingData.Contains(step))
                            {
                                if (Instance.reportGenerationStopped)   //check for exit after every major task
                                    break;

                                //  set step header for the remaining records
                                m_WordReport.SetPartialDataIndexedText(step, 10, 1, Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphLeft);

                                foreach (DataTable dtb in CMTables.CMTableData.GetTableDataForStep(topicName, step))
                                {

                                    //  limit rows is appendix to lines beyond 10, already shown in main detailed report
                                    if (dtb.Rows.Count > 10)
                                    {
                                        // Overflow rows are written only when the dictionary holds
                                        // the step. The dictionary has to be assigned before
                                        // generation, because ContainsKey on a null reference
                                        // throws.
                                        if (DictAppendixBookmarks.ContainsKey(step))
                                        {
                                            // Skip(10) takes exactly the rows left out of the main
                                            // section, for example rows 11 to 25 of a 25-row
                                            // table.
                                            dtbTempMax = dtb.Clone();

                                            //  get rows beyond the first 10 and put in appendix
                                            (from row in dtb.Rows.Cast<DataRow>().Skip(10)
                                             select row).CopyToDataTable(dtbTempMax, LoadOption.PreserveChanges);
                                            m_WordReport.SetTableData(dtbTempMax);
                                            m_WordReport.SetEmptySpaces(0);
                                        }
                                    }

                                }
                            }
                        }
                    }
                }

                // Page numbers and the contents refresh happen only when no stop is pending, after
                // every indexed header has been written.
                if (!Instance.reportGenerationStopped)
                {
                    m_WordReport.SetPageNumber();

                    //  update content page
                    m_WordReport.UpdateContentPage();

                    // Reports the count of ReportTables, 7, as the final progress value.
                    i = Instance.ReportTables.Length;
                    ReportGenerationProgress(i, "Finished");
                }
            }

        }

        /// <summary>
        /// Writes five centered header lines (project, customer, description, local time and
        /// config) followed by a page break. Any exception becomes ReportGenerationError and a
        /// false return, which makes GenerateSCTReport stop.
        /// </summary>
        private bool SetCoverPage()
        {
            try
            {
                ReportGenerationProgress(1, "Cover");

                string header;

                //  header for Project Name
                header = "Project Name - " + m_ProjectName;
                m_WordReport.SetHeaderText(header, false, 14, 0, Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphCenter);

                //  Customer Name header
                if (m_CustomerName != null && !m_CustomerName.Equals(string.Empty))
                    header = "Customer Name - " + this.m_CustomerName;
                else
                    header = "Customer Name - <Not Defined>";

                m_WordReport.SetHeaderText(header, false, 14, 0, Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphCenter);

                //  Customer Description
                if (m_ProjectDescription != null && !m_ProjectDescription.Equals(string.Empty))
                    header = "Description - " + this.m_ProjectDescription;
                else
                    header = "Description - <Not Defined>";

                m_WordReport.SetHeaderText(header, false, 14, 0, Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphCenter);

                //  include date and time
                DateTime dateTime = DateTime.Now;

                // "F" is the full date and long time pattern of the current culture.
                header = "Time Produced - " + dateTime.ToString("F");

                m_WordReport.SetHeaderText(header, false, 14, 0, Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphCenter);

                // A null m_Config makes GetSelectedConfig throw, and the catch below turns that
                // into a false return.
                header = "Selected Config - " + GetSelectedConfig(m_Config);

                m_WordReport.SetHeaderText(header, false, 14, 0, Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphCenter);

                // Add a page break after the title page
                m_WordReport.SetPageBreak();

                return true;
            }
            catch (Exception ex)
            {
                Instance.ReportGenerationError = string.Format("Error while setting cover page in Word Report.\n{0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Inserts the contents page, which UpdateContentPage refreshes at the end of
        /// GenerateSCTReport. A failure sets the error text and returns false.
        /// </summary>
        private bool SetContentPage()
        {
            try
            {
                ReportGenerationProgress(2, "Table of Contents");
                m_WordReport.SetContentPage();
                return true;
            }
            catch (Exception ex)
            {
                Instance.ReportGenerationError = string.Format("Error while setting content page in Word/Pdf Report.\n{0}", ex.Message);
                return false;
            }
        }

        //  Word/Pdf report event
        private void DisplayWordReport()
        {
            // Builds the document, then saves, flags and opens it only when no stop was requested.
            // Cleanup runs in both branches, and Exit runs on the failure path.
            try
            {
                GenerateBaseReport();
                
                if (!Instance.ReportGenerationStopped)
                {
                    m_wordReportFilePath = m_WordReport.SaveWordDocument(m_ProjectName, m_Config);

                    m_isWordReportReady = true;

                    m_WordReport.Cleanup();

                    //  show word report
                    WindowHelper.OpenFileInDefaultEditor(m_wordReportFilePath);
                }
                else
                {
                    m_isWordReportReady = false;
                    m_WordReport.Cleanup();
                }
            }
            catch (Exception ex)
            {
                
                // Looks for the type-library error text in the exception or its inner exception,
                // and then shows a language-settings hint instead of the raw message.
                if (ex.Message.Contains("Old format or invalid type library.") ||
                    (ex.InnerException != null && ex.InnerException.Message.Contains("Old format or invalid type library.")))
                    MessageBox.Show("Error starting MS Word.\n\nYou are trying to run an English version of MS Word but the regional settings for your computer are configured for a non-English language.\n\nPlease install the Multilingual User Interface Pack for your version of MS Office.");
                else
                    MessageBox.Show(string.Format("The following error occurred whilst initialising MS Word: {0}", ex.Message));

                m_isWordReportReady = false;
                m_WordReport.Exit("Failed to initialize MS Word.");
            }
        }

        //  Pdf report event
        private void DisplayPdfReport()
        {
            try
            {
                // Same flow as the Word path, except that the built document is exported as PDF
                // and the PDF path is what gets saved and opened.
                GenerateBaseReport();

                if (!Instance.ReportGenerationStopped)
                {
                    m_pdfReportFilePath = m_WordReport.ExportAsPDF(m_ProjectName, m_Config);

                    m_isPdfReportReady = true;

                    m_WordReport.Cleanup();

                    //  show Pdf report
                    WindowHelper.OpenFileInDefaultEditor(m_pdfReportFilePath);
                }
                else
                {
                    m_isPdfReportReady = false;
                    m_WordReport.Cleanup();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("The following error occurred whilst initialising PDF: {0}", ex.Message));

                m_isPdfReportReady = false;
                m_WordReport.Exit("Failed to initialize PDF.");
            }
        }

        //  Excel report event
        private void DisplayExcelReport()
        {
            try
            {
                // A new ExcelReport is built from the current properties on each rebuild.
                // Otherwise the workbook kept from the last build is shown again.
                if (!m_isExcelReportReady)
                {
                    m_ExcelReport = new ExcelReport(m_ProjectName, m_CustomerName, LogDataGridView, m_Config, m_ProjectDescription);

                    // Subscribes the handlers attached at this moment; combining a delegate copies
                    // its invocation list, so handlers added later are not passed on.
                    m_ExcelReport.ProgressChanged += this.ProgressChanged;
                    // The ready flag takes the value returned by DisplayReport, so a failed build
                    // leaves it false.
                    m_isExcelReportReady = m_ExcelReport.DisplayReport();
                }
                else
                    //  do not regerate report, just show it
                    m_ExcelReport.DisplayOnly();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("The following error occurred whilst initialising Excel: {0}", ex.Message));
                m_isExcelReportReady = false;
            }
        }

        //  open report that has been generated
        private void DisplayOnly(SCTReportType reportType)
        {
            //  check if path has been assigned
            string path = reportType == SCTReportType.WordReport ? m_wordReportFilePath : m_pdfReportFilePath;
            // Any type other than WordReport selects the PDF path. The exception thrown here is
            // not caught in PerformReportGeneration, so it reaches the caller.
            if (!string.IsNullOrEmpty(path))
                WindowHelper.OpenFileInDefaultEditor(path);
            else
                throw new Exception("Report does not exist!");
        }

        #endregion
    }
}
