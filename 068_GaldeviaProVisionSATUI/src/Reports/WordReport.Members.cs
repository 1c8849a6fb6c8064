using System.Data;
using Microsoft.Office.Interop.Word;

namespace Galdevia.ProVision.SAT.UI.Reports
{
    /// <summary>
    /// The tables, page breaks, contents page and heading numbers of the Word report.
    /// </summary>
    public partial class WordReport
    {
        /// <summary>
        /// The executive summary: one row per summary line (Category, Step, Failed Records and an
        /// empty line between steps). Each step gets the bookmark its detailed header carries.
        /// </summary>
        public void SetSummary(DataTable summary)
        {
            foreach (DataRow row in summary.Rows)
            {
                if ((string)row[0] == "Step" && !m_BookMarkDictionary.ContainsKey((string)row[1]))
                {
                    m_BookMarkDictionary.Add((string)row[1], GetBookMarkedText());
                }
            }
            AddTable(summary, false);
        }

        /// <summary>
        /// A table of the data with the column captions as its first row.
        /// </summary>
        public void SetTableData(DataTable data)
        {
            AddTable(data, true);
        }

        /// <summary>
        /// The basic report's table: audit rule, recommendation and assessment of each topic.
        /// </summary>
        public void SetSATBasicReportTable(DataTable basicReport)
        {
            AddTable(basicReport, true);
        }

        public void SetPageBreak()
        {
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
            m_tableOfContents = m_Document.TablesOfContents.Add(end);
            SetPageBreak();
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
            Table table = m_Document.Tables.Add(end, data.Rows.Count + first, data.Columns.Count, ref Missing, ref Missing);
            table.Range.Font.Name = "Helvetica";
            table.Range.Font.Size = 8;
            for (int c = 0; c < data.Columns.Count; c++)
            {
                if (withCaptions)
                {
                    table.Cell(1, c + 1).Range.Text = data.Columns[c].Caption;
                    table.Cell(1, c + 1).Range.Font.Bold = 1;
                }
                for (int r = 0; r < data.Rows.Count; r++)
                {
                    table.Cell(r + first + 1, c + 1).Range.Text = data.Rows[r][c].ToString();
                }
            }
        }
    }
}
