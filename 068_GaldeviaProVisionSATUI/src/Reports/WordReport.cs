/*
 * Builds a Word report through Office interop. Callers append formatted paragraphs one at a time
 * to m_Document. Each paragraph helper adds a paragraph at the end of the content, styles it, sets
 * its text and then inserts a paragraph mark after it. Indexed headers also get Title or heading
 * styles, list numbering and optional bookmarks whose names come from GetBookMarkedText and
 * m_BookMarkDictionary. GetTempFile copies the template into a temp folder, SaveWordDocument or
 * ExportAsPDF writes the finished document under a timestamped name, and Cleanup or Exit closes
 * the document, quits Word, releases the COM objects and clears the temp folder.
 */
using System;
using System.IO;
using Microsoft.Office.Interop.Word;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Galdevia.ProVision.Common.CommonData;
using System.Collections.Generic;
using Galdevia.ProVision.SAT.Data;
using Galdevia.ProVision.SAT.Model;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.SAT.UI.Reports
{
    public partial class WordReport
    {
        #region public members

        public const string FAIL_ON_INIT_WORD = "Failed to initialize MS Word.";
        public const string FAIL_ON_INIT_PDF = "Failed to initialize PDF.";
        public const string FAIL_ON_DISPLAY = "Failed to display MS Word report.";
        public const string FAIL_ON_SET_DATA = "Failed to set data in Word report.";

        private const string TIME_IN_SECONDS = "s";
        /// <summary>
        /// Format string for the path-length error: {0} takes the full path and {1} the limit,
        /// which is 218 in both save methods.
        /// </summary>
        private const string FILE_PATH_EXCEEDS_MAX_LENGTH = "File path \"{0}\" exceeds the max length {1}!";
        private const string DOC_EXTENSION = ".docx";
        private const string PDF_EXTENSION = ".pdf";
        /// <summary>
        /// Relative folder under the user's temp directory, where GetTempFile copies templates and
        /// CleanTemp deletes files.
        /// </summary>
        private const string TEMP_SUB_DIRECTORY = @"PVN\PEV";
        private const string WORD_FILE_TEMPLATE = @"ReportTemp.docx";
        /// <summary>
        /// Template folder that SourcePath resolves relative to the folder two levels above the
        /// executing assembly's folder.
        /// </summary>
        private const string WORD_TEMPLATE_DIRECTORY = @"Data\SAT";

        #endregion

        #region private members

        /// <summary>
        /// Word's predefined bookmark name for the end of the document.
        /// </summary>
        private object m_EndOfDoc = @"\endofdoc";
        /// <summary>
        /// Built-in style names are kept as object fields because Range.set_Style takes its
        /// argument by ref; SetIndexedHeaderText picks one of them by font size.
        /// </summary>
        private object m_styleName_h1 = "Heading 1";
        private object m_StyleName_h2 = "Heading 2";
        private object m_StyleName_Title = "Title";
        private object m_wdPageBreak = WdBreakType.wdPageBreak;

        /// <summary>
        /// Counter behind GetBookMarkedText; it is incremented before use, so names start at
        /// SATBookMark1 after a reset.
        /// </summary>
        private int m_BookMarkCount = 0;
        /// <summary>
        /// Maps header text to a bookmark name for SetIndexedHeaderText; ResetBookMarkedCounter
        /// replaces it with an empty dictionary.
        /// </summary>
        private Dictionary<string, string> m_BookMarkDictionary;

        /// <summary>
        /// Passed by ref as the optional argument of Paragraphs.Add and Fields.Add.
        /// </summary>
        public object Missing;

        /// <summary>
        /// Argument array reused by the late-bound Saved, SaveAs and Close calls.
        /// </summary>
        private object[] parameters;
        /// <summary>
        /// Last path written by SaveWordDocument or ExportAsPDF; CleanTemp spares a temp file only
        /// when its path equals this one.
        /// </summary>
        private string m_rptFilePath;
        private Application m_Word;
        private Document m_Document;
        private TableOfContents m_tableOfContents;
        /// <summary>
        /// Last error text; it is set before each wrapped rethrow, and by SetPageNumber without
        /// throwing.
        /// </summary>
        private string m_ErrorMessage;

        #endregion

        #region public methods

        /// <summary>
        ///		Set the text of the paragraph.
        /// </summary>
        /// <param name="text">Text to write in the paragraph</param>
        public void SetPartialDataLinkText(string headerText, string auditRule, WdParagraphAlignment alignment)
        {
            Paragraph objPara1;
            // Adds a paragraph at the end of the document content; the formatting below is applied
            // to its range before the text is written.
            objPara1 = m_Document.Content.Paragraphs.Add(ref Missing);
            objPara1.Range.Font.Name = "Helvetica";
            objPara1.Range.Font.Size = (float)9.0;
            objPara1.Range.Font.Bold = 0;
            objPara1.Format.SpaceAfter = 0;
            // An empty header becomes a bare line break; otherwise CR-LF pairs are stripped, so
            // "A", CR-LF, "B" is written as "AB" in one paragraph. A null header is not equal to
            // the empty string and reaches Replace, which throws.
            objPara1.Range.Text = headerText == string.Empty ? System.Environment.NewLine : headerText.Replace("\r\n", string.Empty);
            objPara1.Range.ParagraphFormat.Alignment = alignment;
            // Ends the paragraph with a paragraph mark, leaving a fresh empty paragraph at the end
            // for the next helper.
            objPara1.Range.InsertParagraphAfter();
        }


        /// <summary>
        ///		Set the text of the paragraph.
        /// </summary>
        /// <param name="text">Text to write in the paragraph</param>
        public void SetPartialDataIndexedText(string sHeaderText, float fontSize, int allCaps, WdParagraphAlignment alignment)
        {
            Paragraph objPara1;
            objPara1 = m_Document.Content.Paragraphs.Add(ref Missing);
            objPara1.Range.Font.Name = "Helvetica";
            objPara1.Range.Font.Size = fontSize;
            objPara1.Range.ParagraphFormat.Alignment = alignment;
            objPara1.Range.Font.Bold = 1;
            // allCaps goes straight to Font.AllCaps, where 0 turns capitals off.
            objPara1.Range.Font.AllCaps = allCaps;
            objPara1.Format.SpaceAfter = 0;
            // Unlike the link and descriptive helpers, this one keeps line breaks inside the text.
            objPara1.Range.Text = sHeaderText == string.Empty ? System.Environment.NewLine : sHeaderText;
            objPara1.Range.InsertParagraphAfter();
        }

        //#534 fixed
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

            // Highlighted headers get a 50% gray highlight with black text.
            if (IsHighlighted)
            {
                objPara1.Range.HighlightColorIndex = WdColorIndex.wdGray50;
                objPara1.Range.Font.ColorIndex = WdColorIndex.wdBlack;
            }
            objPara1.Range.Text = sHeaderText == string.Empty ? System.Environment.NewLine : sHeaderText;
            objPara1.Range.InsertParagraphAfter();
        }

        /// <summary>
        /// Sets an indexed (styled and numbered) header, optionally bookmarked.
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

            objPara1.Range.Text = sHeaderText == string.Empty ? System.Environment.NewLine : sHeaderText;

            // Font size picks both the style and the list level: 14 gives Title at level 1, 12
            // gives Heading 1 at level 2, and any other size, such as 10, gives Heading 2 at level
            // 3.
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
            // Font name and size are set after the style, because applying a style replaces the
            // range's character formatting with the style's own.
            objPara1.Range.Font.Name = "Helvetica";
            objPara1.Range.Font.Size = fontSize;

            // The bookmark name is looked up by the exact header text in m_BookMarkDictionary, so
            // a matching entry must be registered before the header is written.
            if (IsBookMarked)
            {
                string bookMarkValue = string.Empty;
                m_BookMarkDictionary.TryGetValue(sHeaderText, out bookMarkValue);
                WordDocument.Bookmarks.Add(bookMarkValue, objPara1.Range);
            }

            objPara1.Range.InsertParagraphAfter();

        }

        /// <summary>
        ///		Set the text of the paragraph into normal font size.
        /// </summary>
        /// <param name="text">Text to write in the paragraph</param>
        public void SetDescriptiveText(string sHeaderText)
        {
            Paragraph objPara1;
            objPara1 = m_Document.Content.Paragraphs.Add(ref Missing);
            objPara1.Range.Font.Name = "Helvetica";
            objPara1.Range.Font.Size = (float)9.0;
            objPara1.Range.Font.Bold = 0;
            objPara1.Format.SpaceAfter = 0;
            objPara1.Range.Text = sHeaderText == string.Empty ? System.Environment.NewLine : sHeaderText.Replace("\r\n", string.Empty);
            // Body text is always justified; there is no alignment parameter.
            objPara1.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphJustify;
            objPara1.Range.InsertParagraphAfter();
        }

        /// <summary>
        ///		To set empty paragraphs
        /// </summary>
        public void SetEmptySpaces(int newLineCount)
        {
            string sEmptyPara = string.Empty;
            // Builds one line feed per requested line, so 3 gives three line feeds in a single
            // paragraph; a count of 0 or less leaves the text empty.
            for (var j = 0; j < newLineCount; j++)
            {
                sEmptyPara += "\n";
            }
            Paragraph objPara1;
            objPara1 = m_Document.Content.Paragraphs.Add(ref Missing);
            objPara1.Format.SpaceAfter = 0;
            objPara1.Range.Text = sEmptyPara;
            objPara1.Range.InsertParagraphAfter();
        }

        /// <summary>
        /// close word app
        /// </summary>
        public void Cleanup(bool isAdvanced)
        {
            // Closes Word before clearing the temp folder; any failure is rethrown as a plain
            // Exception that carries only the original message.
            try
            {
                CloseWordDoc();

                //Bug 72
                CleanTemp();
            }
            catch (Exception exception)
            {
                m_ErrorMessage = string.Format("Failed to clean up. \n Err Message: {0}", exception.Message);
                throw new Exception(m_ErrorMessage);
            }
        }

        /// <summary>
        /// Set Temp Path :  C:\Users\<User>\AppData\Local\Temp\PVN\PEV
        /// </summary>
        /// <param name="rptName"></param>
        /// <returns></returns>
        public string GetTempFile(string rptName)
        {
            var tempFilePath = string.Empty;

            try
            {
                // Template file to copy; SourcePath resolves its folder.
                string sourcePath = Path.Combine(SourcePath, WORD_FILE_TEMPLATE);

                // Only the file-name part of rptName is kept, so C:\Out\Audit becomes
                // <temp>\PVN\PEV\Audit.docx.
                string baseFilePath = Path.Combine(Path
                    .Combine(Path.GetTempPath(), TEMP_SUB_DIRECTORY),
                    Path.GetFileName(rptName) + DOC_EXTENSION);
                tempFilePath = baseFilePath;

                // Create directory
                Directory.CreateDirectory(Path.GetDirectoryName(baseFilePath));

                int fileCount = 2;
                // While the candidate exists, the code tries to delete it. If the delete succeeds,
                // the loop ends and that name is reused; otherwise the next numbered name is
                // tried: Audit 2.docx, then Audit 3.docx, and so on.
                while (File.Exists(tempFilePath))
                {
                    // add try to overwrite, most of the time file is locked

                    try
                    {
                        File.Delete(tempFilePath);
                        break;
                    }
                    catch { /* ignore */ }

                    // Each candidate is built from the base name, not from the previous candidate,
                    // so the numbers do not pile up.
                    tempFilePath = Path.GetDirectoryName(baseFilePath)
                        + Path.DirectorySeparatorChar
                        + Path.GetFileNameWithoutExtension(baseFilePath)
                        + @" "
                        + Convert.ToString(fileCount)
                        + Path.GetExtension(baseFilePath);

                    fileCount++;
                }

                // File.Copy throws if the target exists, and the loop has just made sure it does
                // not; the attribute reset clears any read-only flag carried over from the
                // template.
                File.Copy(sourcePath, tempFilePath);
                File.SetAttributes(tempFilePath, FileAttributes.Normal);
            }
            catch (Exception exception)
            {
                // Any failure, including directory creation or the copy itself, surfaces as a
                // plain Exception with the original message appended.
                m_ErrorMessage = string.Format("Failed to save report. \n Err Message: {0}", exception.Message);
                throw new Exception(m_ErrorMessage);
            }

            return tempFilePath;
        }

        //#79 - Close Word and Excel app.
        public void Exit(string errorMsg)
        {
            // Setting Saved to true through late binding lets the document close without Word
            // treating it as changed. Cleanup then runs on a thread-pool thread through the
            // delegate's BeginInvoke, so Exit returns without waiting for it.
            if (m_Word != null && m_Document != null)
            {
                // mark document as saved
                parameters = new object[1] { true };
                m_Document.GetType().InvokeMember("Saved", BindingFlags.SetProperty, null, m_Document, parameters);
            }

            // close word
            new WordCallback(Cleanup).BeginInvoke(false, null, null);
        }

        /// <summary>
        ///		To save the report document.
        /// </summary>
        /// <param name="rptName">Document name</param>
        /// <returns></returns>
        public string SaveWordDocument(string rptName, string configPath)
        {
            // Timestamp in the sortable "s" pattern yyyy-MM-ddTHH:mm:ss with colons swapped for
            // underscores, giving names like Audit_yyyy-MM-ddTHH_mm_ss.docx.
            DateTime time = DateTime.Now;
            string dtString = time.ToString(@"s");
            dtString = dtString.Replace(':', '_');

            m_rptFilePath = string.Empty;
            // The folder is created through BaseConfig if it is missing, and paths longer than 218
            // characters are rejected before any save is attempted.
            m_rptFilePath = Path.Combine(configPath, string.Format("{0}_{1}{2}", rptName, dtString, DOC_EXTENSION));

            // create directory if not existing
            if (!Directory.Exists(Path.GetDirectoryName(m_rptFilePath)))
                BaseConfig.CreateDirectory(Path.GetDirectoryName(m_rptFilePath));

            // Check for path length
            if (m_rptFilePath.Length > 218)
                throw new Exception(string.Format(FILE_PATH_EXCEEDS_MAX_LENGTH, m_rptFilePath, 218));

            // Bug - fix #84 to close on exit
            parameters = new Object[1] { m_rptFilePath };
            try
            {
                // SaveAs is invoked by late binding with the file name as its only argument.
                m_Document.GetType().InvokeMember("SaveAs", BindingFlags.InvokeMethod, null, m_Document, parameters);
            }
            catch (Exception exception)
            {
                m_ErrorMessage = string.Format("Error while saving word report file. \n Err Message: {0}", exception.Message);
                throw new Exception(m_ErrorMessage);
            }

            // The saved path stays in m_rptFilePath, which CleanTemp spares.
            return m_rptFilePath;
        }

        /// <summary>
        ///		To export the generated document into PDF.
        /// </summary>
        /// <param name="rptName">Document name</param>
        /// <returns></returns>
        public string ExportAsPDF(string rptName, string configPath)
        {
            // Uses the same timestamped naming, folder creation and 218-character check as
            // SaveWordDocument, with a .pdf extension.
            DateTime time = DateTime.Now;
            string dtString = time.ToString(@"s");
            dtString = dtString.Replace(':', '_');

            m_rptFilePath = string.Empty;
            m_rptFilePath = Path.Combine(configPath, string.Format("{0}_{1}{2}", rptName, dtString, PDF_EXTENSION));

            // create directory if not existing
            if (!Directory.Exists(Path.GetDirectoryName(m_rptFilePath)))
                BaseConfig.CreateDirectory(Path.GetDirectoryName(m_rptFilePath));

            // Check for path length
            if (m_rptFilePath.Length > 218)
                throw new Exception(string.Format(FILE_PATH_EXCEEDS_MAX_LENGTH, m_rptFilePath, 218));

            // Bug - fix #84 to close on exit
            try
            {
                // Exports the whole document as PDF, optimized for print. It does not open the
                // file afterwards, keeps structure tags, bitmaps missing fonts, and omits
                // bookmarks and document properties; the output is not PDF/A.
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
            // Entries are rebuilt first and page numbers refreshed after, then the whole table is
            // set to 9 pt; the table of contents must already be assigned.
            m_tableOfContents.Update();
            m_tableOfContents.UpdatePageNumbers();
            m_tableOfContents.Range.Font.Size = 9;
        }

        //#93 Add page numbers on report
        public void SetPageNumber()
        {
            // Moves the active pane's view into the current page footer, right-aligns it and
            // inserts a PAGE field at the selection, so each page shows its own number.
            try
            {
                ///Set page number on footer
                WordApplication.ActiveWindow.ActivePane.View.SeekView = WdSeekView.wdSeekCurrentPageFooter;
                WordApplication.Selection.Paragraphs.Alignment = WdParagraphAlignment.wdAlignParagraphRight;
                object type = WdFieldType.wdFieldPage;
                WordApplication.ActiveWindow.Selection.Fields.Add(WordApplication.Selection.Range, ref type, ref Missing, ref Missing);
            }
            catch (Exception exception)
            {
                // Failures are only recorded in m_ErrorMessage, and the report continues without
                // page numbers.
                m_ErrorMessage = string.Format("Error while setting page numbers on report. \n Err Message: {0}", exception.Message);
            }
        }

        public string GetBookMarkedText()
        {
            // The counter is incremented first, so the first name after a reset is SATBookMark1
            // and the next is SATBookMark2.
            m_BookMarkCount++;
            return string.Format("SATBookMark{0}", m_BookMarkCount);
        }

        public void ResetBookMarkedCounter()
        {
            // Resets the numbering and both bookmark maps together, so names from an earlier
            // report do not carry into the next one.
            m_BookMarkCount = 0;
            m_BookMarkDictionary = new Dictionary<string, string>();
            GenerateReport.Instance.DictAppendixBookmarks = new Dictionary<string, string>();
        }

        /// <summary>
        /// Word instance shared by all methods; CloseWordDoc sets it to null after quitting.
        /// </summary>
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

        /// <summary>
        /// Document that every paragraph helper writes into; SetIndexedHeaderText also adds its
        /// bookmarks through this property.
        /// </summary>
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
        /// Decrements the COM reference count; errors, such as a non-COM argument, are swallowed so
        /// closing can continue.
        /// </summary>
        private void RealeaseCOM(object oCOM)
        {
            try
            {
                Marshal.ReleaseComObject(oCOM);
            }
            catch { /*Ignore*/ }
        }

        //Bug 72, needs clean up whenever 
        private void CleanTemp()
        {
            // Deletes every file in the temp subfolder except one whose full path equals
            // m_rptFilePath; locked files and a missing folder are skipped silently.
            try
            {
                string[] physicalFiles = Directory.GetFiles(Path.Combine(Path.GetTempPath(), TEMP_SUB_DIRECTORY));
                foreach (var file in physicalFiles)
                {
                    //delete all files except the created report file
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
            // Nothing is closed when no Word instance is held, even if a document reference
            // remains.
            if (m_Word == null)
                return;

            if (m_Document != null)
            {
                try
                {
                    // Close is called with SaveChanges set to false. Any error is ignored, and the
                    // reference is still released and cleared.
                    parameters = new Object[] { false, System.Reflection.Missing.Value, System.Reflection.Missing.Value };
                    m_Document.GetType().InvokeMember("Close", BindingFlags.InvokeMethod, null, m_Document, parameters);
                }
                catch { /*Ignore*/}

                RealeaseCOM(m_Document);
                m_Document = null;
            }

            if (m_Word != null)
            {
                // Quit is invoked late-bound with no arguments; unlike Close, an error here
                // propagates to Cleanup.
                m_Word.GetType().InvokeMember("Quit", BindingFlags.InvokeMethod, null, m_Word, null);

                RealeaseCOM(m_Word);
                m_Word = null;
            }

            // Pauses for one second before returning, so Cleanup's temp-file deletion starts only
            // after that delay.
            Thread.Sleep(TimeSpan.FromSeconds(1));
        }

        private string SourcePath
        {
            get
            {
                // Bug #3086953 - Use a different path for the location of Templates.
                string solution_path = System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location));
                // The assembly path is trimmed twice, so C:\App\bin\Tool.dll gives C:\App, and the
                // result is C:\App\Data\SAT.
                return Path.Combine(solution_path, WORD_TEMPLATE_DIRECTORY);
            }
        }
        #endregion
    }
}
