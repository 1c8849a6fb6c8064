/*
 * Builds the project's audit report as Word, PDF or Excel and opens the result in the default
 * editor. Word and PDF share GenerateBaseReport, which starts Word, creates a document and fills
 * it with either the advanced report (cover, contents, summary, a section per topic and step,
 * Appendix A) or the basic one-table report. In the advanced report, tables over 10 distinct rows
 * are cut and their remainder goes into a separate Appendix B document. Ready flags and stored
 * file paths let a repeat request reopen files instead of rebuilding. Progress goes out through
 * ProgressChanged, and a locked stop flag and error text are shared through Instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.SAT.Data;
using Galdevia.ProVision.SAT.Model;
using static Galdevia.ProVision.SAT.Model.CMTables;
using Word = Microsoft.Office.Interop.Word;

namespace Galdevia.ProVision.SAT.UI.Reports
{
    /// <summary>
    /// Holds the state of one reporting session: project details set through properties, the Word,
    /// appendix and Excel report objects of the last run, the paths they were saved to, and
    /// per-format ready flags that decide between rebuilding a report and reopening the files
    /// already produced.
    /// </summary>
    public class GenerateReport
    {
        #region Variables

        #region Instance Variable
        /// <summary>
        /// Shared instance that the generation methods themselves go through: they read and set the
        /// stop flag and the error text via Instance, so those values always land on this static
        /// object, even when another GenerateReport is created with the public constructor.
        /// </summary>
        private static readonly GenerateReport mInstance = new GenerateReport();
        #endregion Instance Variable
        
        #region Private Variables
        /// <summary>
        /// Topics that had at least one table cut to 10 rows in the main advanced report.
        /// GenerateSatAdvancedReport fills it, and GenerateSATAppendixReport reads it to choose
        /// which topic headings appear in Appendix B. A non-empty list is also what decides whether
        /// the appendix document is built, paged and given a contents update.
        /// </summary>
        List<string> AppendixCategoryList;
        /// <summary>
        /// Step names whose result tables were cut. The appendix writes remaining rows only for
        /// steps listed here. Entries are step names alone, without their topic.
        /// </summary>
        List<string> AppendixCategoryStepsList;
        /// <summary>
        /// Step names whose follow-up "changes made" tables were cut. The appendix consults it only
        /// when a follow-up audit is being run.
        /// </summary>
        List<string> AppendixChangesMadeStepsList;
        Dictionary<string, string> m_dictAppendixBookmarks = null;
        /// <summary>
        /// Stop request, normally read and written through the locked ReportGenerationStopped
        /// property and reset at the start of each PerformReportGeneration.
        /// </summary>
        private bool reportGenerationStopped = false;
        /// <summary>
        /// Last error text; PerformReportGeneration clears it to empty, and cover, contents and
        /// Word failures fill it.
        /// </summary>
        private string  m_reportGenerationError = null;

        /// <summary>
        /// Full configuration path. GetSelectedConfig trims it to the name shown on the cover, and
        /// it is passed unchanged to the Word save, PDF export and Excel report calls.
        /// </summary>
        private string m_Config = null;
        private string m_ProjectName = null;
        private string m_CustomerName = null;
        private string m_ProjectDescription = null;

        /// <summary>
        /// Paths of the last saved Word and PDF files, reopened by DisplayOnly while the matching
        /// ready flag is still set. Appendix paths are reset to null on each successful run and set
        /// again only if that run produced an appendix.
        /// </summary>
        private string m_wordReportMainFilePath = null;
        private string m_wordReportAppendixFilePath = null;
        private string m_pdfReportMainFilePath = null;
        private string m_pdfReportAppendixFilePath = null;

        /// <summary>
        /// One-element array holding true, shared by the late-bound property sets on both the main
        /// and the appendix document.
        /// </summary>
        private object[] parameters;

        /// <summary>
        /// Report wrappers of the current run. m_WordAppendixReport is null unless the last
        /// advanced run had at least one table cut to 10 rows.
        /// </summary>
        private WordReport m_WordReport = null;
        private WordReport m_WordAppendixReport = null;
        private ExcelReport m_ExcelReport = null;

        /// <summary>
        /// Ready flags are set true only after a run finishes and is saved, and cleared on a stop
        /// or an error. For Word and for PDF, success on one variant clears the other, so at most
        /// one flag of each pair is true and the stored paths belong to it.
        /// </summary>
        private bool m_isWordAdvancedReportReady = false;
        private bool m_isPdfAdvancedReportReady = false;
        private bool m_isExcelAdvancedReportReady = false;

        private bool m_isWordBasicReportReady = false;
        private bool m_isPdfBasicReportReady = false;
        private bool m_isExcelBasicReportReady = false;

        // Master Controls Log
        DataGridView[] m_LogDataGridView;

        #endregion Private Variables
        #endregion Variables

        #region Event Declarations
        /// <summary>
        /// Raised by ReportGenerationProgress with a null sender, and forwarded to ExcelReport
        /// while an Excel report is built.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;
        #endregion Event Declarations

        #region Properties
        public static GenerateReport Instance
        {
            get { return mInstance; }
        }

        public string ProjectName
        {
            get { return m_ProjectName; }
            set { m_ProjectName = value; }
        }

        public string CustomerName
        {
            get { return m_CustomerName; }
            set { m_CustomerName = value; }
        }

        public string ConfigName
        {
            get { return m_Config; }
            set { m_Config = value; }
        }

        public string ProjectDescription
        {
            get { return m_ProjectDescription; }
            set { m_ProjectDescription = value; }
        }

        public bool IsWordAdvancedReportReady
        {
            get { return m_isWordAdvancedReportReady; }
        }

        public bool IsPdfAdvancedReportReady
        {
            get { return m_isPdfAdvancedReportReady; }
        }

        public bool IsExcelAdvancedReportReady
        {
            get { return m_isExcelAdvancedReportReady; }
        }

        public bool IsWordBasicReportReady
        {
            get { return m_isWordBasicReportReady; }
        }

        public bool IsPdfBasicReportReady
        {
            get { return m_isPdfBasicReportReady; }
        }

        public bool IsExcelBasicReportReady
        {
            get { return m_isExcelBasicReportReady; }
        }

        public DataGridView[] LogDataGridView
        {
            set { m_LogDataGridView = value; }
            get { return m_LogDataGridView; }
        }

        // Report Generation variables
        public bool ReportGenerationStopped
        {
            get
            {
                // Reads and writes of the stop flag are serialized under a lock on this object.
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

        // Report Generation variables
        public string ReportGenerationError
        {
            get
            {
                // The same lock on this object guards the error text.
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
        /// Sheet names of the advanced Excel report. Its length, 14, is also the final progress
        /// value reported by the advanced Word report.
        /// </summary>
        string[] advExcelTableName = new string[] 
                                        {
                                            "COVER",
                                            "SUMMARY",
                                            "ADMINISTRATIVE LOGINS",
                                            "REMOTE ACCESS",
                                            "UNAUTHORIZED OUTGOING CALLS",
                                            "RESTRICTING TERMINALS",
                                            "LIMIT INCOMING CALLS",
                                            "LIMIT OUTGOING CALLS",
                                            "LIMIT CALLING PERMISSIONS",
                                            "ADDITIONAL SECURITY MEASURES",
                                            "VOICE RECOGNITION PORTS",
                                            "MONITORING OR EAVESDROPPING",
                                            "ACTIONS",
                                            "APPENDIX",
                                        };

        /// <summary>
        /// Values per category title, exposed through DictExcelCategoryCharsPerRow. Three of the
        /// keys are joined from two literals into titles longer than the sheet names above.
        /// </summary>
        Dictionary<string, int> dictExcelCategoryCharsPerRow = new Dictionary<string, int>
                                        {
                                            { "ADMINISTRATIVE LOGINS", 85},
                                            { "REMOTE ACCESS", 110},                                            
                                            { "UNAUTHORIZED OUTGOING CALLS", 85},
                                            { "RESTRICTING TERMINALS", 85},
                                            { "LIMIT INCOMING CALLS", 100},
                                            { "LIMIT OUTGOING CALLS", 125},
                                            { "LIMIT CALLING PERMISSIONS", 85},                                           
                                            { "ADDITIONAL SECURITY MEASURES"
                                                                            +" FROM SAT REPORT", 85},
                                             { "VOICE RECOGNITION PORTS"
                                                                            +" AND MESSAGING PORTS", 110},                                           
                                           
                                            { "MONITORING OR EAVESDROPPING"
                                                                            +" ON THE TELEPHONE CONVERSATION", 75},                                           
                                        };

        public string[] AdvancedReportTables
        {
            get { return advExcelTableName; }
        }

        public Dictionary<string, int> DictExcelCategoryCharsPerRow
        {
            get { return dictExcelCategoryCharsPerRow; }
        }

        /// <summary>
        /// Sheet names of the basic Excel report.
        /// </summary>
        string[] basicExcelTableName = new string[] {
                                                        "COVER",
                                                        "SECURITY REPORT"
                                                   };
        public string[] BasicReportTables
        {
            get
            {
                return basicExcelTableName;
            }
        }

        public Dictionary<string, string> DictAppendixBookmarks
        {
            get {
                 return m_dictAppendixBookmarks;
            }
            set { m_dictAppendixBookmarks = value; }
        }

        #endregion Properties

        #region Public Methods

        public GenerateReport() { }
        /// <summary>
        /// Entry point for one request. It resets the stop flag and the error text, then rebuilds
        /// the report if the requested variant is not ready, or otherwise reopens the files from
        /// the last run. Excel always goes to DisplayExcelReport, which makes the same choice
        /// itself.
        /// </summary>
        public void PerformReportGeneration(SATReportType rptType, bool isAdvanced)
        {
            ReportGenerationStopped = false;
            ReportGenerationError = string.Empty;

            switch (rptType)
            {
                case SATReportType.Word:
                    {
                        // Example: after a successful advanced Word run, IsWordAdvancedReportReady
                        // is true, so a second advanced request only reopens the saved files. A
                        // basic request rebuilds, because the basic flag was cleared by that run.
                        if ((isAdvanced && !IsWordAdvancedReportReady) || (!isAdvanced && !IsWordBasicReportReady))
                        {
                            DisplayWordReport(isAdvanced);
                        }
                        else
                        {
                            // DisplayOnly throws when no main file path is stored, and nothing in
                            // this method catches it.
                            DisplayOnly(SATReportType.Word);
                        }
                        break;
                    }
                case SATReportType.PDF:
                    {
                        if ((isAdvanced && !IsPdfAdvancedReportReady) || (!isAdvanced && !IsPdfBasicReportReady))
                        {
                            DisplayPdfReport(isAdvanced);
                        }
                        else
                        {
                            DisplayOnly(SATReportType.PDF);
                        }
                            break;
                    }
                case SATReportType.Excel:
                    {
                        DisplayExcelReport(isAdvanced);
                        break;
                    }
            }
        }

        /// <summary>
        /// Forces the next request for every format and variant to rebuild instead of reopening old
        /// files.
        /// </summary>
        public void ResetReportGeneratedFlags()
        {
            m_isWordBasicReportReady = m_isPdfBasicReportReady = m_isExcelBasicReportReady =
            m_isWordAdvancedReportReady = m_isPdfAdvancedReportReady = m_isExcelAdvancedReportReady = false;
        }

        /// <summary>
        /// progressInfo is a composite format string applied with args in the current culture, so
        /// literal braces in it must be doubled, or string.Format throws FormatException.
        /// </summary>
        public void ReportGenerationProgress(int progressValue, string progressInfo, params object[] args)
        {
            // When no handler is attached, nothing is formatted or sent.
            if (ProgressChanged != null)
            {
                string progress = string.Format(CultureInfo.CurrentCulture, progressInfo, args);
                ProgressChanged(null, new ProgressChangedEventArgs(progressValue, progress));
            }
        }

        /// <summary>
        /// Takes the text after the "default.px" marker, skipping its 10 characters plus one
        /// separator, then removes every ".prj", ".swi" and ".cfg". Example:
        /// "...\default.px\Site1.cfg" yields "Site1". Without the marker, IndexOf gives -1 and the
        /// first 10 characters are dropped. A null argument throws.
        /// </summary>
        public string GetSelectedConfig(string mConfig)
        {
            int intVal = mConfig.IndexOf("default.px");
            return mConfig.Substring(intVal + 11, (mConfig.Length - (intVal + 11))).Replace(".prj", "").Replace(".swi", "").Replace(".cfg", "");
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Starts a Word instance and creates a portrait document from the file GetTempFile
        /// returns. It fills the document through ProcessWordData, justifies all paragraphs, and
        /// marks the main document and any appendix document as saved. Writing to disk and
        /// releasing Word are left to DisplayWordReport or DisplayPdfReport.
        /// </summary>
        private void GenerateBaseReport(bool isAdvanced)
        {
            m_WordReport = new WordReport();
            // Cleared so an appendix from an earlier run is never saved again.
            // GenerateSATAppendixReport sets it only when tables were cut.
            m_WordAppendixReport = null;
            m_WordReport.Missing = Type.Missing;
            m_WordReport.WordApplication = new Word.Application();

            string wordFilePath = m_WordReport.GetTempFile(m_ProjectName);
            if (wordFilePath == null)
            {
                MessageBox.Show("Error: MS Word failed to get report template.");
            }

            if (m_WordReport.WordApplication == null)
            {
                MessageBox.Show("Error: MS Word could not be started.");
            }

            object filename = wordFilePath;
            // Documents.Add takes the temp file as its template argument, so the report is a new
            // document based on that file rather than the file itself.
            m_WordReport.WordDocument = m_WordReport.WordApplication.Documents.Add(
                    ref filename, ref m_WordReport.Missing, ref m_WordReport.Missing,
                    ref m_WordReport.Missing);

            // Set Portrait Page Orientation
            m_WordReport.WordDocument.PageSetup.Orientation = Word.WdOrientation.wdOrientPortrait;
            m_WordReport.WordDocument.PageSetup.TopMargin = 50.0F;
            m_WordReport.WordDocument.PageSetup.BottomMargin = 50.0F;
            m_WordReport.WordDocument.PageSetup.LeftMargin = 60.0F;
            m_WordReport.WordDocument.PageSetup.RightMargin = 80.0F;

            WordCallback wordReport = new WordCallback(ProcessWordData);
            //Call function
            wordReport(isAdvanced);

            // Applied after all content is written, so it covers every paragraph added by the
            // report methods.
            m_WordReport.WordDocument.Paragraphs.Alignment = Word.WdParagraphAlignment.wdAlignParagraphJustify;

            // Save it
            parameters = new object[] { true };
            // Setting Saved to true makes Word treat the document as having no unsaved changes.
            // Both properties are set late-bound with the shared parameters array.
            m_WordReport.WordDocument.GetType().InvokeMember("Saved", BindingFlags.SetProperty, null, m_WordReport.WordDocument, parameters);
            m_WordReport.WordDocument.GetType().InvokeMember("UserControl", BindingFlags.SetProperty, null, m_WordReport.WordDocument, parameters);            
            
            // The appendix gets the same justification and property sets, but only when the
            // advanced run built one.
            if (isAdvanced && m_WordAppendixReport != null)
            {
                 m_WordAppendixReport.WordDocument.Paragraphs.Alignment = Word.WdParagraphAlignment.wdAlignParagraphJustify;

                // Save it
                m_WordAppendixReport.WordDocument.GetType().InvokeMember("Saved", BindingFlags.SetProperty, null, m_WordAppendixReport.WordDocument, parameters);
                m_WordAppendixReport.WordDocument.GetType().InvokeMember("UserControl", BindingFlags.SetProperty, null, m_WordAppendixReport.WordDocument, parameters);
            }
        }

        /// <summary>
        /// Chooses the advanced report only when both the advanced license and the request allow
        /// it. Any other case, including an advanced request without the license, builds the basic
        /// report. Exceptions are shown, stored in ReportGenerationError and end the Word session
        /// instead of propagating to GenerateBaseReport.
        /// </summary>
        private void ProcessWordData(bool isAdvanced)
        {
            try
            {
                // The non-short-circuit & evaluates both operands; for bool values the result is
                // the same as with &&.
                if (SATLicenseHelper.IsSATAdvancedLicensed & isAdvanced)
                {
                    GenerateSatAdvancedReport();
                }
                else
                {
                    GenerateSatBasicReport();
                }
            }
            catch (Exception ex)
            {
                WindowHelper.DisplayError(ex.Message);
                Instance.ReportGenerationError = string.Format(CultureInfo.CurrentCulture, "Cannot open Word file.\n\n{0}", ex.Message);
                m_WordReport.Exit("Failed to display MS Word report.");
            }
        }

        /// <summary>
        /// Builds the advanced report in order: cover, contents page, optional executive summary,
        /// then the detailed report with a section per topic and step. After that come Appendix A,
        /// the separate Appendix B document when needed, page numbers and the contents update.
        /// Progress rises by one per section, and a stop request skips the remaining topics and
        /// everything after the topic loop.
        /// </summary>
        private void GenerateSatAdvancedReport()
        {
            // Initialize variable
            int progressValue = 0;
            // Recreated on every run, so Appendix B reflects only this report.
            AppendixCategoryList = new List<string>();
            AppendixCategoryStepsList = new List<string>();
            AppendixChangesMadeStepsList = new List<string>();
            DataTable tempAppendixAB = new DataTable();
            string printRemainingLinkString = string.Empty;
            ReportGenerationProgress(progressValue, "Cover");

            //Show cover
            if (!SetCoverPage(m_WordReport, false))
            {
                m_WordReport.Exit("Failed to set data in Word report.");
                return;
            }
            progressValue++;

            ReportGenerationProgress(progressValue, "Table of Contents");

            //Show Content
            if (!SetContentPage())
            {
                m_WordReport.Exit("Failed to set data in Word report.");
                return;
            }

            //Show BLue box
            if (ReportData.ExecutiveSummary.Rows.Count > 0)
            {
                progressValue++;
                ReportGenerationProgress(progressValue, "Summary");
                string summaryText = XmlHelper.GetExecutiveSummary();

                m_WordReport.SetIndexedHeaderText("Executive Summary", true,
                                                    false, 14, 1, Word.WdParagraphAlignment.wdAlignParagraphLeft);
                m_WordReport.SetDescriptiveText(summaryText);
                m_WordReport.ResetBookMarkedCounter();
                m_WordReport.SetSummary(ReportData.ExecutiveSummary);
            }

            // Read all the Topics 
            if (XmlHelper.Topics.Count == 0)
            {
                XmlHelper.ReadAllTopics();
            }

            string reportText = XmlHelper.GetDetailedReportText();
            m_WordReport.SetIndexedHeaderText("Detailed Report", true,
                                                false, 14, 1, Word.WdParagraphAlignment.wdAlignParagraphLeft);
            m_WordReport.SetDescriptiveText(reportText);
            
            foreach (string topic in XmlHelper.Topics)
            {
                string judgement = XmlHelper.GetRecommendationBasicForTopic(topic);
                // The topic heading is written before the stop flag is checked.
                m_WordReport.SetIndexedHeaderText(topic, false, 
                    false, 12, 1, Word.WdParagraphAlignment.wdAlignParagraphLeft);
                if (!Instance.reportGenerationStopped)
                {
                    ReportGenerationProgress(progressValue, topic);
                    string featureDescription = XmlHelper.GetFeatureDescriptionForTopic(topic);
                    string note = XmlHelper.GetNotesForTopic(topic);
                    string recommendation = XmlHelper.GetRecommendationDetailedForTopic(topic);
                    
                    if (featureDescription != null && featureDescription.Length > 0)
                    {
                        m_WordReport.SetHeaderText("Feature Description", false, 10, 1,
                            Word.WdParagraphAlignment.wdAlignParagraphLeft);
                        m_WordReport.SetDescriptiveText(featureDescription);
                    }

                    // Only this topic adds the trunk group table. It needs a step-run record for
                    // the topic and a CMTrunkGroup with entries.
                    if (topic == "Limit Outgoing Calls") // now to show the table of trunk group also
                    {
                        // Only the presence of a run record whose topic matches, compared without
                        // case, matters here; the projected value is not examined.
                        var stepRunState = ReportData.StepRunState.Where(steps => steps.Topic.ToLower() == "Limit Outgoing Calls".ToLower())
                                            .Select(steps => new { success = true }).FirstOrDefault();
                        if (stepRunState != null && (CMTableDataAdapter.CMTrunkGroup != null && CMTableDataAdapter.CMTrunkGroup.Count > 0))
                        {
                            m_WordReport.SetHeaderText("Trunk Group", false, 10, 1, 
                                Word.WdParagraphAlignment.wdAlignParagraphLeft);
                            m_WordReport.SetTableData(CMTableDataAdapter.CMTrunkGroup);
                            m_WordReport.SetEmptySpaces(0);
                        }
                    }


                    // Read the corresponding steps
                    XmlHelper.ReadStepsForTopic(topic);
                    // XmlHelper.Steps now holds the steps of the current topic.
                    // GenerateSATAppendixReport reloads them the same way to walk the topics in
                    // the same order.
                    foreach (string step in XmlHelper.Steps)
                    {
                        if (!Instance.reportGenerationStopped)
                        {
                            // Check Step Execution Status
                            var stepRunState = ReportData.StepRunState.Where(steps => steps.Step.ToLower() == step.ToLower())
                                           .Select(steps => new { success = steps.Success }).FirstOrDefault();
						
							// Steps whose first matching run record is Risk get the indexed header
							// with its third argument true. Every other step, including steps
							// never run, gets false.
							if (stepRunState != null && stepRunState.success.ToString() == SATSuccess.Risk.ToString())
                            {
                                m_WordReport.SetIndexedHeaderText(step, false,
                                true, 10, 1, Word.WdParagraphAlignment.wdAlignParagraphLeft);
                            }
                            else
                            {
                                m_WordReport.SetIndexedHeaderText(step, false,
                                false, 10, 1, Word.WdParagraphAlignment.wdAlignParagraphLeft);
                            }

                            string stepDescription = XmlHelper.GetDescriptionForStep(topic, step);

                            if (stepDescription != null && stepDescription != string.Empty)
                            {
                                m_WordReport.SetDescriptiveText(stepDescription);
                            }

                            #region Execution Status and Security Risk Messages

                            // Status text follows the first run record for the step. No record
                            // gives "Step Not Executed", and NoRecords, Success and Risk each have
                            // their own line. Any other value writes no status line.
                            if (stepRunState == null)
                            {
                                m_WordReport.SetHeaderText("Execution Status: Step Not Executed", false, 9, 1,
                                    Word.WdParagraphAlignment.wdAlignParagraphLeft);
                            }
                            else if (stepRunState.success == SATSuccess.NoRecords.ToString())
                            {
                                m_WordReport.SetHeaderText("Execution Status: No Records", false, 9, 1,
                                    Word.WdParagraphAlignment.wdAlignParagraphLeft);
                            }
                            else if (stepRunState.success == SATSuccess.Success.ToString())
                            {
                                m_WordReport.SetHeaderText("Execution Status: No Security Risk", false, 9, 1,
                                    Word.WdParagraphAlignment.wdAlignParagraphLeft);
                            }
							else if (stepRunState.success == SATSuccess.Risk.ToString())
                            {
                                m_WordReport.SetHeaderText("Execution Status: Security Risk Identified", false, 9, 1,
                                    Word.WdParagraphAlignment.wdAlignParagraphLeft);

                                // Only steps with a Risk record show the security risk text and
                                // the result tables.
                                string stepSecurityRisk = XmlHelper.GetSecurityRiskForStep(topic, step);
                                if (stepSecurityRisk != null && stepSecurityRisk.Length > 0)
                                {
                                    m_WordReport.SetHeaderText("Security Risk", false, 9, 0, Word.WdParagraphAlignment.wdAlignParagraphLeft);
                                    m_WordReport.SetDescriptiveText(stepSecurityRisk);
                                }

                                // Get data
                                foreach (DataTable dtTableData in ReportData.GetTableDataForStep(topic, step))
                                {
                                    // Empty tables are skipped entirely, with no heading and no
                                    // spacing.
                                    if (dtTableData.Rows.Count > 0)
                                    {
                                        // Clone copies only the schema. Distinct with
                                        // DataRowComparer.Default then drops every row whose
                                        // column values all match an earlier row.
                                        DataTable distinctTable = dtTableData.Clone();
                                        dtTableData.AsEnumerable().Distinct(DataRowComparer.Default).CopyToDataTable(distinctTable, LoadOption.PreserveChanges);

                                        // Example: with 25 distinct rows, the first 10 are written
                                        // here along with the text "Remaining 15 records listed in
                                        // APPENDIX B Document". The topic and step are recorded so
                                        // the appendix later writes rows 11 to 25. With 10 or
                                        // fewer rows the whole table stays in the main report.
                                        if (distinctTable.Rows.Count > 10)
                                        {
                                            tempAppendixAB = distinctTable.Clone();
                                            distinctTable.Rows.Cast<DataRow>().Take(10).CopyToDataTable(tempAppendixAB, LoadOption.PreserveChanges);
                                            m_WordReport.SetTableData(tempAppendixAB);
                                            printRemainingLinkString = "Remaining " + (distinctTable.Rows.Count - tempAppendixAB.Rows.Count).ToString() + " records listed in APPENDIX B Document";
                                            
                                            m_WordReport.SetPartialDataLinkText(printRemainingLinkString, step, Word.WdParagraphAlignment.wdAlignParagraphRight);
                                            
                                            // The Contains checks keep each topic and step once,
                                            // even when several of its tables are cut.
                                            if (!AppendixCategoryList.Contains(topic))
                                            {
                                                AppendixCategoryList.Add(topic);
                                            }
                                            if (!AppendixCategoryStepsList.Contains(step))
                                            {
                                                AppendixCategoryStepsList.Add(step);
                                            }                                            
                                        }
                                        else
                                        {
                                            m_WordReport.SetTableData(distinctTable);
                                            m_WordReport.SetEmptySpaces(0);
                                        }
                                    }
                                }
                            }

							#endregion Execution Status and Security Risk Messages

							#region Changes Made Section

                            //Execute follow-up Audit
                            if (stepRunState != null && RuleExecution.Instance.ExecuteFollowupAudit)
                            {
                                // Follow-up "changes made" tables are listed for any step with a
                                // run record, not only risk steps. They go through the same
                                // duplicate removal and 10-row cut, and their cut steps are
                                // recorded in AppendixChangesMadeStepsList.
                                foreach (DataTable dtChngesMadeTableData in ReportFollowupData.GetChangesMadeTableDataForStep(topic, step))
                                {
                                    if (dtChngesMadeTableData.Rows.Count > 0)
                                    {
                                        // The heading is written once per non-empty changes table,
                                        // so a step with several such tables repeats it.
                                        m_WordReport.SetHeaderText("Changes Made from Initial Audit Report", false, 9, 0, Word.WdParagraphAlignment.wdAlignParagraphLeft);
                                        DataTable temptable = dtChngesMadeTableData.Clone();
                                        dtChngesMadeTableData.AsEnumerable().Distinct(DataRowComparer.Default).CopyToDataTable(temptable, 
                                            LoadOption.PreserveChanges);
                                        
                                        if (temptable.Rows.Count > 10)
                                        {
                                            tempAppendixAB = temptable.Clone();
                                            temptable.Rows.Cast<DataRow>().Take(10).CopyToDataTable(tempAppendixAB, 
                                                LoadOption.PreserveChanges);
                                            m_WordReport.SetTableData(tempAppendixAB);

                                            printRemainingLinkString = "Remaining " + (temptable.Rows.Count - tempAppendixAB.Rows.Count).ToString() 
                                                                        + " records listed in APPENDIX B Document";

                                            m_WordReport.SetPartialDataLinkText(printRemainingLinkString, step, Word.WdParagraphAlignment.wdAlignParagraphRight);
                                            if (!AppendixChangesMadeStepsList.Contains(step))
                                            {
                                                AppendixChangesMadeStepsList.Add(step);
                                            }
                                            if (!AppendixCategoryList.Contains(topic))
                                            {
                                                AppendixCategoryList.Add(topic);
                                            }
                                        }
                                        else
                                        {
                                            m_WordReport.SetTableData(temptable);
                                            m_WordReport.SetEmptySpaces(0);
                                        }
                                    }
                                }                               
                            }
                            #endregion Changes Made Section
                        }
                    }
                    // Notes and the recommendation come after all steps of the topic; both were
                    // read before the step loop started.
                    if (note != null && note.Length > 0)
                    {
                        m_WordReport.SetHeaderText("Notes", false, 10, 1, Word.WdParagraphAlignment.wdAlignParagraphLeft);
                        m_WordReport.SetDescriptiveText(note);
                    }
                    if (recommendation != null && recommendation.Length > 0)
                    {
                        m_WordReport.SetHeaderText("Recommendation", false, 10, 1, Word.WdParagraphAlignment.wdAlignParagraphLeft);
                        m_WordReport.SetDescriptiveText(recommendation);
                    }
                    
                    if (((progressValue + 1) > (XmlHelper.Topics.Count)) && Instance.ReportGenerationStopped)
                        Instance.ReportGenerationStopped = false;
                }

                // Progress counts one per topic, whether or not the topic's content was written.
                progressValue++;
            }

            // A stop during the topics leaves out both appendices, the page numbers and the
            // contents update.
            if (!Instance.ReportGenerationStopped)
            {
                // Set Page break
                m_WordReport.SetPageBreak();

                // Show Toll Fraud Destination
                ReportGenerationProgress(progressValue, "Appendix A");
                string tfRiskText = XmlHelper.GetTollFraudText();
                

                m_WordReport.SetIndexedHeaderText("Appendix A", true,
                    false, 14, 1, Word.WdParagraphAlignment.wdAlignParagraphLeft);
                m_WordReport.SetHeaderText(XmlHelper.GetTollFraudHeader(), false, 10, 1, Word.WdParagraphAlignment.wdAlignParagraphLeft);
                m_WordReport.SetDescriptiveText(tfRiskText);

                // Runs before the toll fraud destinations table is written.
                XmlHelper.GetTollFraudDestinations();
                m_WordReport.SetTableData(ReportData.FrequentTollFraudDestinations);

                progressValue++;
                ReportGenerationProgress(progressValue, "Appendix B - Detailed Report: Remaining Table Data");

                // Appendix B is built only if at least one table was cut.
                if (AppendixCategoryList.Count > 0)
                {
                    GenerateSATAppendixReport();
                }

                // Checked again because GenerateSATAppendixReport also stops writing on request.
                if (!Instance.ReportGenerationStopped)
                {
                    // Add page numbers
                    m_WordReport.SetPageNumber();

                    // Update content page
                    m_WordReport.UpdateContentPage();

                    // The appendix report exists here whenever the list is non-empty, because
                    // GenerateSATAppendixReport assigns it before any of its early returns.
                    if (AppendixCategoryList.Count > 0)
                    {
                        // Add page numbers
                        m_WordAppendixReport.SetPageNumber();
                        
                        // Update content page
                        m_WordAppendixReport.UpdateContentPage();
                    }
                    // The final value is the advanced sheet count, 14, so the bar ends at the same
                    // value however many topics there were.
                    progressValue = Instance.AdvancedReportTables.Length;
                    ReportGenerationProgress(progressValue, "Finished");
                }
            }
        }

        /// <summary>
        /// Builds Appendix B in its own Word instance and document: a cover marked as the appendix,
        /// a contents page, an introduction, then the rows after the first 10 of each cut table.
        /// Topics and steps are walked in XmlHelper order, so the appendix follows the layout of
        /// the main report.
        /// </summary>
        private void GenerateSATAppendixReport()
        {
            #region SAT Appendix B Report
            DataTable tempAppendixAB = new DataTable();

            m_WordAppendixReport = new WordReport();
            m_WordAppendixReport.Missing = Type.Missing;
            m_WordAppendixReport.WordApplication = new Word.Application();

            // The template is requested under the project name with "_AppendixB" appended, the
            // same name DisplayWordReport and DisplayPdfReport use when saving it.
            string wordFilePath = m_WordAppendixReport.GetTempFile(string.Format(CultureInfo.CurrentCulture, "{0}_AppendixB", ProjectName));


            if (wordFilePath == null)
            {
                MessageBox.Show("Error: MS Word failed to get report template.");
            }

            if (m_WordAppendixReport.WordApplication == null)
            {
                MessageBox.Show("Error: MS Word could not be started.");
            }

            object filename = wordFilePath;
            m_WordAppendixReport.WordDocument = m_WordAppendixReport.WordApplication.Documents.Add(
                ref filename, ref m_WordAppendixReport.Missing, ref m_WordAppendixReport.Missing,
                ref m_WordAppendixReport.Missing);

            // Set Portrait Page Orientation
            m_WordAppendixReport.WordDocument.PageSetup.Orientation = Word.WdOrientation.wdOrientPortrait;
            m_WordAppendixReport.WordDocument.PageSetup.TopMargin = 50.0F;
            m_WordAppendixReport.WordDocument.PageSetup.BottomMargin = 50.0F;
            m_WordAppendixReport.WordDocument.PageSetup.LeftMargin = 60.0F;
            m_WordAppendixReport.WordDocument.PageSetup.RightMargin = 80.0F;

            //Show cover
            if (!SetCoverPage(m_WordAppendixReport, true))
            {
                m_WordAppendixReport.Exit("Failed to set data in Word report.");
                return;
            }

            //Set Index View
            m_WordAppendixReport.SetContentPage();

            m_WordAppendixReport.SetIndexedHeaderText("Appendix B - Detailed Report: Remaining Table Data", true, false, 14, 1, Word.WdParagraphAlignment.wdAlignParagraphLeft);
            m_WordAppendixReport.SetDescriptiveText("This section contains the complete set of failed records for the detailed report.");

            // Topics missing from AppendixCategoryList are skipped, and once a stop is requested
            // all remaining topics are skipped.
            foreach (string topic in XmlHelper.Topics)
            {
                if (AppendixCategoryList.Contains(topic) && !Instance.reportGenerationStopped)
                {
                    m_WordAppendixReport.SetIndexedHeaderText(topic, false, false, 12, 1, Word.WdParagraphAlignment.wdAlignParagraphLeft);
                    XmlHelper.ReadStepsForTopic(topic);
                    foreach (string step in XmlHelper.Steps)
                    {
                        if (AppendixCategoryStepsList.Contains(step) && !Instance.reportGenerationStopped)
                        {
                            m_WordAppendixReport.SetIndexedHeaderText(step, false, false, 10, 1, Word.WdParagraphAlignment.wdAlignParagraphLeft);
                            foreach (DataTable dtTableData in ReportData.GetTableDataForStep(topic, step))
                            {
                                // The size test uses the table before duplicates are removed,
                                // while Skip(10) works on the distinct rows. Example: 25 distinct
                                // rows write rows 11 to 25 here, matching the 10 shown in the main
                                // report.
                                if (dtTableData.Rows.Count > 10)
                                {
                                    //Remove all duplicate rows.
                                    DataTable distinctTable = dtTableData.Clone();
                                    dtTableData.AsEnumerable().Distinct(DataRowComparer.Default).CopyToDataTable(distinctTable, LoadOption.PreserveChanges);

                                    tempAppendixAB = distinctTable.Clone();
                                    distinctTable.Rows.Cast<DataRow>().Skip(10).CopyToDataTable(tempAppendixAB, LoadOption.PreserveChanges);
                                    m_WordAppendixReport.SetTableData(tempAppendixAB);
                                    m_WordAppendixReport.SetEmptySpaces(0);
                                }
                            }
                        }
                        // Changes-made tables are checked for every step of the topic, whether or
                        // not the step is in AppendixCategoryStepsList.
                        if (RuleExecution.Instance.ExecuteFollowupAudit && AppendixChangesMadeStepsList.Contains(step) && !Instance.reportGenerationStopped)
                        {
                            foreach (DataTable dtTableData in ReportFollowupData.GetChangesMadeTableDataForStep(topic, step))
                            {
                                if (dtTableData.Rows.Count > 10)
                                {
                                    m_WordAppendixReport.SetHeaderText("Changes Made from Initial Audit Report", false, 9, 0, Word.WdParagraphAlignment.wdAlignParagraphLeft);

                                    //Remove all duplicate rows. 
                                    DataTable distinctTable = dtTableData.Clone();
                                    dtTableData.AsEnumerable().Distinct(DataRowComparer.Default).CopyToDataTable(distinctTable, LoadOption.PreserveChanges);

                                    tempAppendixAB = distinctTable.Clone();
                                    distinctTable.Rows.Cast<DataRow>().Skip(10).CopyToDataTable(tempAppendixAB, LoadOption.PreserveChanges);
                                    m_WordAppendixReport.SetTableData(tempAppendixAB);
                                    m_WordAppendixReport.SetEmptySpaces(0);
                                }
                            }                            
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Builds the basic report: the cover, one "Security Report" table with a row per topic
        /// from PopulateBasicReportTable, then a closing note. Progress runs 0, 1, 2.
        /// </summary>
        private void GenerateSatBasicReport()
        {
            // Initialize variable
            int progressValue = 0;

            ReportGenerationProgress(progressValue, "Cover");

            //Show cover
            if (!SetCoverPage(m_WordReport, false))
            {
                m_WordReport.Exit("Failed to set data in Word report.");
                return;
            }
            progressValue++;
            ReportGenerationProgress(progressValue, "Security Report");

            //Set the data in the table.
            PopulateBasicReportTable();
            // A stop request during the table build leaves out the table and the note.
            if (!Instance.ReportGenerationStopped)
            {
                m_WordReport.SetHeaderText("Security Report", false, 12, 1, Word.WdParagraphAlignment.wdAlignParagraphDistribute);
                m_WordReport.SetSATBasicReportTable(ReportData.SATBasicReportTable);
                progressValue++;
                m_WordReport.SetDescriptiveText(XmlHelper.GetGaldeviaNote());
                ReportGenerationProgress(progressValue, "Finished");
            }
        }

        /// <summary>
        /// Refills ReportData.SATBasicReportTable with one row per topic, holding its basic
        /// recommendation and an assessment drawn from all run records of the topic. Risk outranks
        /// NoRecords, which outranks Success.
        /// </summary>
        public void PopulateBasicReportTable()
        {
            string recommendation = string.Empty;
            string assessment = string.Empty;
            if (XmlHelper.Topics.Count == 0)
            {
                XmlHelper.ReadAllTopics();
            }
            // Cleared first, so rows from an earlier run never remain.
            ReportData.SATBasicReportTable.Clear();
            foreach (string topic in XmlHelper.Topics)
            {
                recommendation = XmlHelper.GetRecommendationBasicForTopic(topic);
                // After a stop request, the remaining topics get no row.
                if (!Instance.reportGenerationStopped)
                {
                    var stepStates = ReportData.StepRunState.Where(steps => steps.Topic.ToLower() == topic.ToLower())
                                       .Select(steps => new { success = steps.Success });
                    // Example: states Success, NoRecords, Success give NoRecords. NoRecords
                    // followed by Risk gives Risk, and the loop stops there. A topic with no
                    // states at all gives "Not Analyzed".
                    assessment = SATSuccess.Success.ToString();
                    bool bIsStepRunForTopic = false;
                    foreach (var step in stepStates)
                    {
                        // Any record, whatever its state, marks the topic as analysed.
                        bIsStepRunForTopic = true;
                        if (step.success == SATSuccess.Risk.ToString())
                        {
                            assessment = step.success;
                            break;
                        }
                        else if (step.success == SATSuccess.NoRecords.ToString())
                        {
                            assessment = step.success;
                        }
                    }
                    if (!bIsStepRunForTopic)
                    {
                        ReportData.SATBasicReportTable.AddSATBasicReportTableRow(topic, recommendation,
                                    "Not Analyzed");
                    }
                    else
                    {
                        if (assessment == SATSuccess.NoRecords.ToString())
                        {
                            ReportData.SATBasicReportTable.AddSATBasicReportTableRow(topic, recommendation,
                                "Security Analysis Failed. No records in config.");
                        }
                        else if (assessment == SATSuccess.Success.ToString())
                        {
                            ReportData.SATBasicReportTable.AddSATBasicReportTableRow(topic, recommendation,
                                "Security Analysis Succeeded. No risks Identified.");
                        }
                        else if (assessment == SATSuccess.Risk.ToString())
                        {
                            ReportData.SATBasicReportTable.AddSATBasicReportTableRow(topic, recommendation,
                                "Security Risk Identified");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the cover for the main or the appendix document. The title follows the audit
        /// type: follow-up when ExecuteFollowupAudit is set, initial otherwise. Then come the
        /// project name, customer name, description, time produced and selected config, followed by
        /// a page break. Any exception, including one from GetSelectedConfig, is stored in
        /// ReportGenerationError and reported by returning false.
        /// </summary>
        private bool SetCoverPage(WordReport wReport, bool isAppendixDoc)
        {
            try
            {
                string displayText = string.Empty;
                if (RuleExecution.Instance.ExecuteFollowupAudit)
                {
                    displayText = isAppendixDoc ?
                    "Follow-up Audit Report APPENDIX B for" : "Follow-up Audit Report for";
                }
                else
                {
                    displayText = isAppendixDoc ?
                    "Initial Audit Report APPENDIX B for" : "Initial Audit Report for";
                }
                wReport.SetHeaderText(displayText, false, 14, 0, Word.WdParagraphAlignment.wdAlignParagraphCenter);
                wReport.SetEmptySpaces(0);
                //Project Name
                displayText = "Project Name - " + m_ProjectName;
                wReport.SetHeaderText(displayText, false, 14, 0, Word.WdParagraphAlignment.wdAlignParagraphCenter);

                // Customer Name
                if (m_CustomerName != null && !m_CustomerName.Equals(string.Empty))
                {
                    displayText = "Customer Name - " + m_CustomerName;
                }
                else
                {
                    displayText = "Customer Name - " + "<Not Defined>";
                }
                wReport.SetHeaderText(displayText, false, 14, 0, Word.WdParagraphAlignment.wdAlignParagraphCenter);

                //Project Description
                if (m_ProjectDescription != null && !m_ProjectDescription.Equals(string.Empty))
                {
                    displayText = "Description - " + m_ProjectDescription;
                }
                else
                {
                    displayText = "Description - " + "<Not Defined>";
                }
                wReport.SetHeaderText(displayText, false, 14, 0, Word.WdParagraphAlignment.wdAlignParagraphCenter);

                //Time Produced
                DateTime dt;
                dt = DateTime.Now;
                // "F" is the full date and long time pattern of the current culture.
                displayText = "Time Produced - " + dt.ToString("F");
                wReport.SetHeaderText(displayText, false, 14, 0, Word.WdParagraphAlignment.wdAlignParagraphCenter);

                //Selected Config
                displayText = "Selected Config - " + GetSelectedConfig(m_Config);
                wReport.SetHeaderText(displayText, false, 14, 0, Word.WdParagraphAlignment.wdAlignParagraphCenter);

                wReport.SetPageBreak();

                return true;
            }
            catch (Exception ex)
            {
                Instance.ReportGenerationError = string.Format("Error while setting cover page in Word Report.\n{0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Adds the contents page to the main document. Any exception becomes a stored error and a
        /// false return.
        /// </summary>
        private bool SetContentPage()
        {
            try
            {
                m_WordReport.SetContentPage();
                return true;
            }
            catch (Exception ex)
            {
                Instance.ReportGenerationError = string.Format("Error while setting content page in Word/Pdf Report.\n{0}", ex.Message);
                return false;
            }
        }

        #endregion Private Methods

        #region Private UI Methods
        /// <summary>
        /// Runs the Word build and, unless stopped, saves the main document and any appendix,
        /// updates the ready flags, releases Word and opens the saved files. A stop releases both
        /// documents without saving. An exception shows a message, clears the requested ready flag
        /// and ends both Word sessions.
        /// </summary>
        private void DisplayWordReport(bool isAdvanced)
        {
            try
            {
                // Get the word doc for current report
                GenerateBaseReport(isAdvanced);

                if (!Instance.ReportGenerationStopped)
                {
                    //Saving Word Report to For Log
                    m_wordReportMainFilePath = m_WordReport.SaveWordDocument(m_ProjectName, m_Config);
                    // Reset so DisplayOnly never reopens an appendix from an earlier run.
                    m_wordReportAppendixFilePath = null;
                    
                    if(isAdvanced)
                    {
                        m_isWordAdvancedReportReady = true;
                        m_isWordBasicReportReady = false;
                        if (m_WordAppendixReport != null)
                        {                            
                            m_wordReportAppendixFilePath = m_WordAppendixReport.SaveWordDocument(string.Format(CultureInfo.CurrentCulture, "{0}_AppendixB", ProjectName), m_Config);
                            // The appendix is saved before its Word session is cleaned up.
                            m_WordAppendixReport.Cleanup(isAdvanced);
                        }
                    }
                    else
                    {
                        m_isWordBasicReportReady = true;
                        m_isWordAdvancedReportReady = false;
                    }

                    m_WordReport.Cleanup(isAdvanced);
                    
                    WindowHelper.OpenFileInDefaultEditor(m_wordReportMainFilePath);
                    // The appendix path is set only when this run produced an appendix.
                    if (isAdvanced && (!string.IsNullOrEmpty(m_wordReportAppendixFilePath)))
                    {
                        WindowHelper.OpenFileInDefaultEditor(m_wordReportAppendixFilePath);
                    }
                }
                else
                {
                    if(isAdvanced)
                    {
                        m_isWordAdvancedReportReady = false;
                    }
                    else
                    {
                        m_isWordBasicReportReady = false;
                    }

                    m_WordReport.Cleanup(isAdvanced);
                    if (m_WordAppendixReport != null)
                    {
                        m_WordAppendixReport.Cleanup(isAdvanced);
                    }
                }
            }
            catch (Exception ex)
            {
                // && binds tighter than ||, so this matches the text on the exception itself, or
                // on a non-null inner exception.
                if (ex.Message.Contains("Old format or invalid type library.") ||
                    ex.InnerException != null && ex.InnerException.Message.Contains("Old format or invalid type library."))
                {
                    MessageBox.Show("Error starting MS Word.\n\n" +
                                                    "You are trying to run an English version of MS Word but the " +
                                                    "regional settings for your computer are configured for " +
                                                    "a non-English language.\n\n" +
                                                    "Please install the Multilingual User Interface Pack for your " +
                                                    "version of MS Office.");
                }
                else
                {
                    MessageBox.Show("The following error occurred whilst initialising MS Word: " +
                        ex.Message);
                }

                if (isAdvanced)
                {
                    m_isWordAdvancedReportReady = false;
                }
                else
                {
                    m_isWordBasicReportReady = false;
                }
                m_WordReport.Exit("Failed to initialize MS Word.");
                if (m_WordAppendixReport != null)
                {
                    m_WordAppendixReport.Exit("Failed to initialize MS Word.");
                }
            }
        }

        /// <summary>
        /// Same flow as DisplayWordReport, except that both documents are exported as PDF files and
        /// the stored paths are the PDF paths. Its error handler ends only the main Word session.
        /// </summary>
        private void DisplayPdfReport(bool isAdvanced)
        {
            try
            {
                // Get the pdf report
                GenerateBaseReport(isAdvanced);

                if (!Instance.ReportGenerationStopped)
                {
                    //Saving Word Report to For Log
                    m_pdfReportMainFilePath = m_WordReport.ExportAsPDF(m_ProjectName, m_Config);
                    m_pdfReportAppendixFilePath = null;

                    if(isAdvanced)
                    {
                        m_isPdfAdvancedReportReady = true;
                        m_isPdfBasicReportReady = false;
                        if (m_WordAppendixReport != null)
                        {                            
                            m_pdfReportAppendixFilePath = m_WordAppendixReport.ExportAsPDF(string.Format(CultureInfo.CurrentCulture, "{0}_AppendixB", ProjectName), m_Config);
                            m_WordAppendixReport.Cleanup(isAdvanced);
                        }
                    }
                    else
                    {
                        m_isPdfBasicReportReady = true;
                        m_isPdfAdvancedReportReady = false;
                    }
                    m_WordReport.Cleanup(isAdvanced);

                    WindowHelper.OpenFileInDefaultEditor(m_pdfReportMainFilePath);
                    if (isAdvanced && (!string.IsNullOrEmpty(m_pdfReportAppendixFilePath)))
                    { 
                        WindowHelper.OpenFileInDefaultEditor(m_pdfReportAppendixFilePath);
                    }
                }
                else
                {
                    if (isAdvanced)
                    {
                        m_isPdfAdvancedReportReady = false;
                    }
                    else
                    {
                        m_isPdfBasicReportReady = false;
                    }
                    
                    m_WordReport.Cleanup(isAdvanced);
                    if (m_WordAppendixReport != null)
                    {
                        m_WordAppendixReport.Cleanup(isAdvanced);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("The following error occurred whilst initialising PDF: " +
                    ex.Message);
                if (isAdvanced)
                {
                    m_isPdfAdvancedReportReady = false;
                }
                else
                {
                    m_isPdfBasicReportReady = false;
                }
                m_WordReport.Exit("Failed to initialize PDF.");
            }
        }

        /// <summary>
        /// Rebuilds the Excel report when the requested variant is not ready and stores the
        /// DisplayReport result as that variant's ready flag. Otherwise it redisplays the last
        /// ExcelReport. Exceptions show a message and clear the requested flag.
        /// </summary>
        private void DisplayExcelReport(bool isAdvanced)
        {
            try
            {
                // Get the word doc for current report
                bool isExcelReportGeneratedSuccessfully = false;
                if ((isAdvanced && !IsExcelAdvancedReportReady) || (!isAdvanced && !IsExcelBasicReportReady))
                {
                    // Each rebuild replaces the previous ExcelReport, which is the one DisplayOnly
                    // shows afterwards.
                    m_ExcelReport = new ExcelReport(m_ProjectName, m_CustomerName, LogDataGridView, m_Config, m_ProjectDescription);
                    // Adds the handlers attached to ProgressChanged at this moment. Handlers
                    // attached later are not forwarded, and when none are attached nothing is
                    // added.
                    m_ExcelReport.ProgressChanged += ProgressChanged;
                    isExcelReportGeneratedSuccessfully = m_ExcelReport.DisplayReport(isAdvanced);
                    if (isAdvanced)
                    {
                        m_isExcelAdvancedReportReady = isExcelReportGeneratedSuccessfully;
                    }
                    else
                    {
                        m_isExcelBasicReportReady = isExcelReportGeneratedSuccessfully;
                    }
                }
                else
                {
                    m_ExcelReport.DisplayOnly();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("The following error occurred whilst initialising Excel: " +
                    ex.Message);
                if (isAdvanced)
                {
                    m_isExcelAdvancedReportReady = false;
                }
                else 
                {
                    m_isExcelBasicReportReady = false;
                }
            }
        }

        /// <summary>
        /// Reopens the saved main file of the last Word or PDF run and, when one was produced, its
        /// appendix. It throws when no main path is stored.
        /// </summary>
        private void DisplayOnly(SATReportType reportType)
        {
            // Any report type other than Word uses the PDF paths.
            string mainReportPath = (reportType == SATReportType.Word) ? m_wordReportMainFilePath : m_pdfReportMainFilePath;
            string appendixReportPath = (reportType == SATReportType.Word) ? m_wordReportAppendixFilePath : m_pdfReportAppendixFilePath;            

            if(!string.IsNullOrEmpty(mainReportPath))
            {
                WindowHelper.OpenFileInDefaultEditor(mainReportPath);
                if (!string.IsNullOrEmpty(appendixReportPath))
                {
                    WindowHelper.OpenFileInDefaultEditor(appendixReportPath);
                }                
            }
            else
            {
                throw new Exception("Report does not exist!");
            }
        }

        #endregion Private UI Methods
    }
}
