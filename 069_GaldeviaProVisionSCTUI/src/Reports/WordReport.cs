/*
 * Builds a status-check report in Word by appending paragraphs, tables and breaks at the end of
 * m_Document, while m_Word holds the running Word application; both are set from outside through
 * WordDocument and WordApplication. GetTempFile first copies the template into the temp folder,
 * and ResetBookMarkedCounter must run before SetSummary, which registers the bookmark names that
 * SetIndexedHeaderText later attaches to the matching headers. SetContentPage inserts a table of
 * contents that UpdateContentPage refreshes once the content is written, and SaveWordDocument and
 * ExportAsPDF write timestamped files under the config folder. Cleanup, called directly or started
 * in the background by Exit, closes Word, releases its COM objects and deletes the temp files.
 * GetTempFile, Cleanup, SaveWordDocument and ExportAsPDF rethrow failures as Exception, keeping
 * the same text in m_ErrorMessage; SetPageNumber only records its message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Office.Interop.Word;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.SCT.UI.Reports
{
    /// <summary>
    /// Writes the report content, or closes Word; started synchronously or, from Exit,
    /// asynchronously.
    /// </summary>
    public delegate void WordCallback();

    /// <summary>
    /// The Word (and PDF) report of a status check, written into a copy of the template
    /// Data\SCT\ReportTemp.docx: headers, text, tables, page breaks, the contents page and page
    /// numbers. SAT's WordReport is its twin.
    /// </summary>
    public class WordReport
    {
        #region public members

        public const string FAIL_ON_INIT_WORD = "Failed to initialize MS Word.";
        public const string FAIL_ON_INIT_PDF = "Failed to initialize PDF.";
        public const string FAIL_ON_DISPLAY = "Failed to display MS Word report.";
        public const string FAIL_ON_SET_DATA = "Failed to set data in Word report.";

        /// <summary>
        /// GetReportPath fills {0} with the full path and {1} with the length limit.
        /// </summary>
        private const string FILE_PATH_EXCEEDS_MAX_LENGTH = "File path \"{0}\" exceeds the max length {1}!";
        private const string DOC_EXTENSION = ".docx";
        private const string PDF_EXTENSION = ".pdf";
        /// <summary>
        /// Relative to Path.GetTempPath(); GetTempFile places its copies here and CleanTemp sweeps
        /// this same folder.
        /// </summary>
        private const string TEMP_SUB_DIRECTORY = @"PVN\PEV";
        private const string WORD_FILE_TEMPLATE = @"ReportTemp.docx";
        /// <summary>
        /// Relative to SourcePath's base, the folder above the one that holds the executing
        /// assembly.
        /// </summary>
        private const string WORD_TEMPLATE_DIRECTORY = @"Data\SCT";

        #endregion

        #region private members

        /// <summary>
        /// These are object-typed because the interop calls take them by ref; "\endofdoc" is Word's
        /// built-in end-of-document bookmark, so every range taken from it appends after the
        /// existing content.
        /// </summary>
        private object m_EndOfDoc = @"\endofdoc";
        private object m_styleName_h1 = "Heading 1";
        private object m_StyleName_h2 = "Heading 2";
        private object m_StyleName_Title = "Title";
        private object m_wdPageBreak = WdBreakType.wdPageBreak;

        /// <summary>
        /// Feeds GetBookMarkedText; ResetBookMarkedCounter sets it back to 0.
        /// </summary>
        private int m_BookMarkCount = 0;
        /// <summary>
        /// Maps a step's header text to its bookmark name; it is null until ResetBookMarkedCounter
        /// creates it, so that call must come before SetSummary or a bookmarked
        /// SetIndexedHeaderText.
        /// </summary>
        private Dictionary<string, string> m_BookMarkDictionary;

        /// <summary>
        /// Passed by ref wherever an optional interop argument is left out; this class never
        /// assigns it.
        /// </summary>
        public object Missing;

        /// <summary>
        /// Argument array reused for each late-bound call made through InvokeMember.
        /// </summary>
        private object[] parameters;
        /// <summary>
        /// Set by SaveWordDocument or ExportAsPDF to the last file written; CleanTemp skips a file
        /// with exactly this path.
        /// </summary>
        private string m_rptFilePath;
        private Application m_Word;
        private Document m_Document;
        private TableOfContents m_tableOfContents;
        private string m_ErrorMessage;

        #endregion

        #region public methods

        /// <summary>
        /// The line that points from a step's first rows to the rest of them in the appendix; the
        /// step gets its appendix bookmark, so the appendix lists its remaining rows.
        /// </summary>
        public void SetPartialDataLinkText(string headerText, string auditRule, WdParagraphAlignment alignment)
        {
            // Stores a new bookmark name under the audit rule, replacing any earlier name for that
            // rule; only the name is created here, and no bookmark is added to the document in
            // this method.
            GenerateReport.Instance.DictAppendixBookmarks[auditRule] = GetBookMarkedText();
            Paragraph objPara1;
            objPara1 = m_Document.Content.Paragraphs.Add(ref Missing);
            objPara1.Range.Font.Name = "Helvetica";
            objPara1.Range.Font.Size = (float)9.0;
            objPara1.Range.Font.Bold = 0;
            objPara1.Format.SpaceAfter = 0;
            // An empty text becomes a bare line break so the paragraph still takes up a line; CRLF
            // pairs are removed, so "a\r\nb" is written as "ab".
            objPara1.Range.Text = headerText == string.Empty ? System.Environment.NewLine : headerText.Replace("\r\n", string.Empty);
            objPara1.Range.ParagraphFormat.Alignment = alignment;
            // Ends the paragraph so that the next text appended goes into a new paragraph.
            objPara1.Range.InsertParagraphAfter();
        }

        /// <summary>
        /// The header of a step's remaining rows in the appendix.
        /// </summary>
        public void SetPartialDataIndexedText(string sHeaderText, float fontSize, int allCaps, WdParagraphAlignment alignment)
        {
            Paragraph objPara1;
            objPara1 = m_Document.Content.Paragraphs.Add(ref Missing);
            objPara1.Range.Font.Name = "Helvetica";
            objPara1.Range.Font.Size = fontSize;
            objPara1.Range.ParagraphFormat.Alignment = alignment;
            objPara1.Range.Font.Bold = 1;
            // AllCaps takes an int flag; SetContentPage passes 1 for capitals.
            objPara1.Range.Font.AllCaps = allCaps;
            objPara1.Format.SpaceAfter = 0;
            objPara1.Range.Text = sHeaderText == string.Empty ? System.Environment.NewLine : sHeaderText;
            objPara1.Range.InsertParagraphAfter();
        }

        /// <summary>
        /// A bold header with no heading style and no list numbering, unlike SetIndexedHeaderText;
        /// SetContentPage uses it for the "Contents" title.
        /// </summary>
        public void SetHeaderText(string sHeaderText, bool IsHighlighted, float fontSize, int allCaps, WdParagraphAlignment alignment)
        {
            Paragraph objPara1;
            objPara1 = m_Document.Content.Paragraphs.Add(ref Missing);
            objPara1.Range.Font.Name = "Helvetica";
            objPara1.Range.Font.Size = fontSize;
            objPara1.Range.Font.Bold = 1;
            objPara1.Range.Font.AllCaps = allCaps;
            objPara1.Format.SpaceAfter = 0;
            objPara1.Range.ParagraphFormat.Alignment = alignment;

            if (IsHighlighted)
            {
                // Gray highlight with the text forced to black so that it stays readable.
                objPara1.Range.HighlightColorIndex = WdColorIndex.wdGray50;
                objPara1.Range.Font.ColorIndex = WdColorIndex.wdBlack;
            }
            objPara1.Range.Text = sHeaderText == string.Empty ? System.Environment.NewLine : sHeaderText;
            objPara1.Range.InsertParagraphAfter();
        }

        /// <summary>
        /// Sets an indexed (styled and numbered) header, optionally bookmarked: the font size picks
        /// the outline level (14 Title, 12 Heading 1, any other Heading 2).
        /// </summary>
        public void SetIndexedHeaderText(string sHeaderText, bool IsHighlighted, bool IsBookMarked, float fontSize, int allCaps, WdParagraphAlignment alignment)
        {
            Paragraph objPara1;
            objPara1 = m_Document.Content.Paragraphs.Add(ref Missing);
            objPara1.Range.ParagraphFormat.Alignment = alignment;
            objPara1.Range.Font.Bold = 1;
            objPara1.Range.Font.AllCaps = allCaps;
            objPara1.Format.SpaceAfter = 0;

            if (IsHighlighted)
            {
                objPara1.Range.HighlightColorIndex = WdColorIndex.wdGray50;
                objPara1.Range.Font.ColorIndex = WdColorIndex.wdBlack;
            }

            // The text is set before the style, and the font name and size after it, because
            // applying a style resets the paragraph's font.
            objPara1.Range.Text = sHeaderText == string.Empty ? System.Environment.NewLine : sHeaderText;

            // An exact float match: 14 gives Title at level 1, 12 gives Heading 1 at level 2, and
            // any other size, such as 10, gives Heading 2 at level 3.
            if (fontSize == 14)
            {
                objPara1.Range.set_Style(ref m_StyleName_Title);
                SetHeaderListNumbering(objPara1, 1);
            }
            else if (fontSize == 12)
            {
                objPara1.Range.set_Style(ref m_styleName_h1);
                SetHeaderListNumbering(objPara1, 2);
            }
            else
            {
                objPara1.Range.set_Style(ref m_StyleName_h2);
                SetHeaderListNumbering(objPara1, 3);
            }
            objPara1.Range.Font.Name = "Helvetica";
            objPara1.Range.Font.Size = fontSize;

            if (IsBookMarked)
            {
                string bookMarkValue = string.Empty;
                // The header text must equal the Step text passed to SetSummary for both to share
                // the same bookmark name.
                m_BookMarkDictionary.TryGetValue(sHeaderText, out bookMarkValue);
                // The bookmark spans the header paragraph's range.
                WordDocument.Bookmarks.Add(bookMarkValue, objPara1.Range);
            }

            objPara1.Range.InsertParagraphAfter();
        }

        /// <summary>
        ///		Set the text of the paragraph into normal font size.
        /// </summary>
        public void SetDescriptiveText(string sHeaderText)
        {
            Paragraph objPara1;
            objPara1 = m_Document.Content.Paragraphs.Add(ref Missing);
            objPara1.Range.Font.Name = "Helvetica";
            objPara1.Range.Font.Size = (float)9.0;
            objPara1.Range.Font.Bold = 0;
            objPara1.Format.SpaceAfter = 0;
            // Justified 9 pt body text; CRLF pairs are dropped, so "line1\r\nline2" becomes
            // "line1line2".
            objPara1.Range.Text = sHeaderText == string.Empty ? System.Environment.NewLine : sHeaderText.Replace("\r\n", string.Empty);
            objPara1.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphJustify;
            objPara1.Range.InsertParagraphAfter();
        }

        /// <summary>
        ///		To set empty paragraphs
        /// </summary>
        public void SetEmptySpaces(int newLineCount)
        {
            string sEmptyPara = string.Empty;
            for (var j = 0; j < newLineCount; j++)
            {
                // One "\n" per requested line: 3 gives "\n\n\n", while 0 leaves the text empty.
                sEmptyPara += "\n";
            }
            Paragraph objPara1;
            objPara1 = m_Document.Content.Paragraphs.Add(ref Missing);
            objPara1.Format.SpaceAfter = 0;
            objPara1.Range.Text = sEmptyPara;
            objPara1.Range.InsertParagraphAfter();
        }

        /// <summary>
        /// The executive summary: one row per summary line (Category, Step, Execution Status and
        /// an empty line between steps). Each step gets the bookmark its detailed header carries.
        /// </summary>
        public void SetSummary(DataTable summary)
        {
            foreach (DataRow row in summary.Rows)
            {
                // Only rows whose first column is "Step" get a name, and a repeated step keeps its
                // first name; after a reset, steps A, B, A yield SCTBookMark1 for A and
                // SCTBookMark2 for B.
                if ((string)row[0] == "Step" && !m_BookMarkDictionary.ContainsKey((string)row[1]))
                {
                    m_BookMarkDictionary.Add((string)row[1], GetBookMarkedText());
                }
            }
            // The summary table has no caption row.
            AddTable(summary, false);
        }

        /// <summary>
        /// A table of the data with the column captions as its first row.
        /// </summary>
        public void SetTableData(DataTable data)
        {
            AddTable(data, true);
        }

        public void SetPageBreak()
        {
            // The break is inserted at the current end of the document.
            Range end = m_Document.Bookmarks.get_Item(ref m_EndOfDoc).Range;
            end.InsertBreak(ref m_wdPageBreak);
        }

        /// <summary>
        /// The contents page: a table of contents of the report's headings (UpdateContentPage
        /// fills it once the report is written), then a page break.
        /// </summary>
        public void SetContentPage()
        {
            SetHeaderText("Contents", false, 14, 1, WdParagraphAlignment.wdAlignParagraphLeft);
            Range end = m_Document.Bookmarks.get_Item(ref m_EndOfDoc).Range;
            // m_tableOfContents has to be set here before UpdateContentPage, which works on it.
            m_tableOfContents = m_Document.TablesOfContents.Add(end);
            SetPageBreak();
        }

        /// <summary>
        /// close word app
        /// </summary>
        public void Cleanup()
        {
            try
            {
                // Word is closed first so that its lock on the temp copy is released before
                // CleanTemp deletes the files.
                CloseWordDoc();
                CleanTemp();
            }
            catch (Exception exception)
            {
                // Whatever fails in closing or cleaning is rethrown with this message.
                m_ErrorMessage = string.Format("Failed to clean up. \n Err Message: {0}", exception.Message);
                throw new Exception(m_ErrorMessage);
            }
        }

        /// <summary>
        /// A copy of the template in %TEMP%\PVN\PEV named after the report ("name 2.docx" and so on
        /// where an older copy is locked).
        /// </summary>
        public string GetTempFile(string rptName)
        {
            var tempFilePath = string.Empty;

            try
            {
                // The template comes from Data\SCT beside the application folder; rptName keeps
                // only its file name for the copy.
                string sourcePath = Path.Combine(SourcePath, WORD_FILE_TEMPLATE);
                string baseFilePath = Path.Combine(Path
                    .Combine(Path.GetTempPath(), TEMP_SUB_DIRECTORY),
                    Path.GetFileName(rptName) + DOC_EXTENSION);
                tempFilePath = baseFilePath;

                // Creates %TEMP%\PVN\PEV when it is missing and does nothing when it already
                // exists.
                Directory.CreateDirectory(Path.GetDirectoryName(baseFilePath));

                int fileCount = 2;
                // An existing copy is deleted and its name reused; if the delete fails, the next
                // numbered name is tried, so with "Audit.docx" locked and "Audit 2.docx" absent
                // the copy goes to "Audit 2.docx".
                while (File.Exists(tempFilePath))
                {
                    try
                    {
                        File.Delete(tempFilePath);
                        break;
                    }
                    catch { /* ignore */ }

                    // Each candidate is built from baseFilePath, so the numbers do not pile up:
                    // the next one is "Audit 3.docx", not "Audit 2 3.docx".
                    tempFilePath = Path.GetDirectoryName(baseFilePath)
                        + Path.DirectorySeparatorChar
                        + Path.GetFileNameWithoutExtension(baseFilePath)
                        + @" "
                        + Convert.ToString(fileCount)
                        + Path.GetExtension(baseFilePath);

                    fileCount++;
                }

                File.Copy(sourcePath, tempFilePath);
                // Clears attributes such as read-only that the copy takes over from the template,
                // so that Word can write to it.
                File.SetAttributes(tempFilePath, FileAttributes.Normal);
            }
            catch (Exception exception)
            {
                m_ErrorMessage = string.Format("Failed to save report. \n Err Message: {0}", exception.Message);
                throw new Exception(m_ErrorMessage);
            }

            return tempFilePath;
        }

        /// <summary>
        /// Marks the document as saved when both Word and the document exist, then starts Cleanup
        /// on a background thread and returns without waiting for Word to close.
        /// </summary>
        public void Exit(string errorMsg)
        {
            if (m_Word != null && m_Document != null)
            {
                // mark document as saved
                parameters = new object[1] { true };
                // Setting Saved to true through late binding lets Close and Quit go ahead without
                // prompting to save.
                m_Document.GetType().InvokeMember("Saved", BindingFlags.SetProperty, null, m_Document, parameters);
            }

            // close word
            new WordCallback(Cleanup).BeginInvoke(null, null);
        }

        /// <summary>
        ///		Saves the report as config\rptName_time.docx.
        /// </summary>
        public string SaveWordDocument(string rptName, string configPath)
        {
            // Also becomes m_rptFilePath, which CleanTemp later compares against.
            m_rptFilePath = GetReportPath(rptName, configPath, DOC_EXTENSION);

            parameters = new Object[1] { m_rptFilePath };
            try
            {
                // A late-bound SaveAs with the file name as its only argument; the open document
                // now lives at that path.
                m_Document.GetType().InvokeMember("SaveAs", BindingFlags.InvokeMethod, null, m_Document, parameters);
            }
            catch (Exception exception)
            {
                m_ErrorMessage = string.Format("Error while saving word report file. \n Err Message: {0}", exception.Message);
                throw new Exception(m_ErrorMessage);
            }

            return m_rptFilePath;
        }

        /// <summary>
        ///		Exports the report as config\rptName_time.pdf.
        /// </summary>
        public string ExportAsPDF(string rptName, string configPath)
        {
            m_rptFilePath = GetReportPath(rptName, configPath, PDF_EXTENSION);

            try
            {
                // Exports the whole document content, optimized for print, without opening the
                // result and without PDF bookmarks; the page range 1 to 1 does not apply when
                // wdExportAllDocument is used.
                m_Document.ExportAsFixedFormat(m_rptFilePath,
                    WdExportFormat.wdExportFormatPDF, false, WdExportOptimizeFor.wdExportOptimizeForPrint, WdExportRange.wdExportAllDocument, 1, 1,
                    WdExportItem.wdExportDocumentContent, false, true, WdExportCreateBookmarks.wdExportCreateNoBookmarks,
                    true, true, false, Type.Missing);
            }
            catch (Exception exception)
            {
                m_ErrorMessage = string.Format("Error while generating PDF report. \n Err Message: {0}", exception.Message);
                throw new Exception(m_ErrorMessage);
            }

            return m_rptFilePath;
        }

        /// <summary>
        /// Update Content Page
        /// </summary>
        public void UpdateContentPage()
        {
            // Update rebuilds the entries from the current headings and UpdatePageNumbers
            // refreshes their pages; the 9 pt size is set afterwards because the update rewrites
            // the table's text.
            m_tableOfContents.Update();
            m_tableOfContents.UpdatePageNumbers();
            m_tableOfContents.Range.Font.Size = 9;
        }

        public void SetPageNumber()
        {
            try
            {
                // Moves the selection into the current page's footer; this needs WordApplication
                // to have an active window.
                WordApplication.ActiveWindow.ActivePane.View.SeekView = WdSeekView.wdSeekCurrentPageFooter;
                WordApplication.Selection.Paragraphs.Alignment = WdParagraphAlignment.wdAlignParagraphRight;
                object type = WdFieldType.wdFieldPage;
                // A PAGE field in the footer shows each page's own number.
                WordApplication.ActiveWindow.Selection.Fields.Add(WordApplication.Selection.Range, ref type, ref Missing, ref Missing);
            }
            catch (Exception exception)
            {
                // The message is only recorded and nothing is thrown, so the report goes on
                // without page numbers.
                m_ErrorMessage = string.Format("Error while setting page numbers on report. \n Err Message: {0}", exception.Message);
            }
        }

        public string GetBookMarkedText()
        {
            // The counter is incremented before formatting, so the first name after a reset is
            // SCTBookMark1.
            m_BookMarkCount++;
            return string.Format("SCTBookMark{0}", m_BookMarkCount);
        }

        public void ResetBookMarkedCounter()
        {
            m_BookMarkCount = 0;
            m_BookMarkDictionary = new Dictionary<string, string>();
            // The appendix bookmark map on GenerateReport is reset as well, so both maps restart
            // together with the numbering.
            GenerateReport.Instance.DictAppendixBookmarks = new Dictionary<string, string>();
        }

        public Application WordApplication
        {
            get
            {
                return m_Word;
            }
            set
            {
                m_Word = value;
            }
        }

        public Document WordDocument
        {
            get
            {
                return m_Document;
            }
            set
            {
                m_Document = value;
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// config\rptName_time.extension, the time sortable with '_' for ':'; the folder is made
        /// where it is missing.
        /// </summary>
        private string GetReportPath(string rptName, string configPath, string extension)
        {
            // The "s" format is yyyy-MM-ddTHH:mm:ss; colons are not allowed in file names, so they
            // become underscores, giving rptName_yyyy-MM-ddTHH_mm_ss.docx.
            string dtString = DateTime.Now.ToString(@"s").Replace(':', '_');
            string path = Path.Combine(configPath, string.Format("{0}_{1}{2}", rptName, dtString, extension));

            if (!Directory.Exists(Path.GetDirectoryName(path)))
                BaseConfig.CreateDirectory(Path.GetDirectoryName(path));

            // The limit applies to the whole path, folder included, and an overlong path throws
            // before any file is written.
            if (path.Length > 218)
                throw new Exception(string.Format(FILE_PATH_EXCEEDS_MAX_LENGTH, path, 218));
            return path;
        }

        /// <summary>
        /// Numbers the header as a heading of the given outline level (1.; 1.1.; 1.1.1.).
        /// </summary>
        private void SetHeaderListNumbering(Paragraph paragraph, int level)
        {
            paragraph.Range.ListFormat.ApplyOutlineNumberDefault();
            paragraph.Range.ListFormat.ListLevelNumber = level;
        }

        private void AddTable(DataTable data, bool withCaptions)
        {
            int first = withCaptions ? 1 : 0;
            Range end = m_Document.Bookmarks.get_Item(ref m_EndOfDoc).Range;
            // Word tables are 1-based and get one extra row when captions are written.
            Table table = m_Document.Tables.Add(end, data.Rows.Count + first, data.Columns.Count, ref Missing, ref Missing);
            table.Range.Font.Name = "Helvetica";
            table.Range.Font.Size = 8;
            // The table is filled column by column: with captions, data row 0 goes to Word row 2;
            // without them, it goes to row 1.
            for (int c = 0; c < data.Columns.Count; c++)
            {
                if (withCaptions)
                {
                    table.Cell(1, c + 1).Range.Text = data.Columns[c].Caption;
                    table.Cell(1, c + 1).Range.Font.Bold = 1;
                }
                for (int r = 0; r < data.Rows.Count; r++)
                {
                    // A DBNull value writes as an empty string.
                    table.Cell(r + first + 1, c + 1).Range.Text = data.Rows[r][c].ToString();
                }
            }
        }

        private void RealeaseCOM(object oCOM)
        {
            try
            {
                // Releases this runtime wrapper's reference to the COM object; any exception, for
                // example from a non-COM argument, is ignored.
                Marshal.ReleaseComObject(oCOM);
            }
            catch { /*Ignore*/ }
        }

        /// <summary>
        /// Deletes the temporary files but the report.
        /// </summary>
        private void CleanTemp()
        {
            try
            {
                // Every file in the temp subfolder is deleted except m_rptFilePath; locked files
                // are skipped, and a missing folder is swallowed by the outer catch.
                foreach (var file in Directory.GetFiles(Path.Combine(Path.GetTempPath(), TEMP_SUB_DIRECTORY)))
                {
                    if (file != m_rptFilePath)
                    {
                        try
                        {
                            File.Delete(file);
                        }
                        catch { /* ignore */ }
                    }
                }
            }
            catch
            { /*Ignore*/}
        }

        private void CloseWordDoc()
        {
            if (m_Word == null)
                return;

            if (m_Document != null)
            {
                try
                {
                    // SaveChanges is false, so unsaved edits are discarded; the other two
                    // arguments are left out.
                    parameters = new Object[] { false, System.Reflection.Missing.Value, System.Reflection.Missing.Value };
                    m_Document.GetType().InvokeMember("Close", BindingFlags.InvokeMethod, null, m_Document, parameters);
                }
                catch { /*Ignore*/}

                // The document's wrapper is released even when Close failed.
                RealeaseCOM(m_Document);
                m_Document = null;
            }

            // Quit is outside any try, so its failure reaches Cleanup, which rethrows, and m_Word
            // then stays set.
            m_Word.GetType().InvokeMember("Quit", BindingFlags.InvokeMethod, null, m_Word, null);
            RealeaseCOM(m_Word);
            m_Word = null;

            // Gives Word time to exit and release its file locks before the temp files go.
            Thread.Sleep(TimeSpan.FromSeconds(1));
        }

        private string SourcePath
        {
            get
            {
                // Takes the parent of the folder holding the executing assembly and adds Data\SCT
                // to it.
                string solution_path = Path.GetDirectoryName(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
                return Path.Combine(solution_path, WORD_TEMPLATE_DIRECTORY);
            }
        }
        #endregion
    }
}
