// Stands in for a Word document (see Application.cs): its paragraphs, tables, page breaks and table of
// contents in order, and a footer. Saved as plain text: a paragraph is its text (after its heading
// number), a table is "[Table]", one line of tab-separated cells a row, then "[/Table]"; a page break is
// "[Page Break]", a table of contents "[Contents]", one line an entry, then "[/Contents]"; the footer's
// text comes last after "[Footer] ". Reading takes the same form (a template).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
	public class Document
	{
		private const string TABLE = "[Table]";
		private const string TABLE_END = "[/Table]";
		private const string PAGE_BREAK = "[Page Break]";

		private readonly Application m_application;
		// Paragraph, Table, TableOfContents or WdBreakType, in document order.
		private readonly List<object> m_blocks = new List<object>();
		private readonly PageSetup m_pageSetup = new PageSetup();
		private readonly Bookmarks m_bookmarks;
		private readonly Paragraph m_footer;
		private string m_fullName;

		internal Document(Application application)
		{
			m_application = application;
			m_bookmarks = new Bookmarks(this);
			m_footer = new Paragraph(this);
			End = new Range(this, null);
			m_blocks.Add(new Paragraph(this));
		}

		public bool Saved { get; set; }
		public bool UserControl { get; set; }

		// The end of the document, where what is inserted goes.
		internal Range End { get; private set; }

		internal Paragraph Footer
		{
			get { return m_footer; }
		}

		public Range Content
		{
			get { return End; }
		}

		public Paragraphs Paragraphs
		{
			get { return new Paragraphs(this, null); }
		}

		public PageSetup PageSetup
		{
			get { return m_pageSetup; }
		}

		public Bookmarks Bookmarks
		{
			get { return m_bookmarks; }
		}

		public Tables Tables
		{
			get { return new Tables(this); }
		}

		public TablesOfContents TablesOfContents
		{
			get { return new TablesOfContents(this); }
		}

		public void SaveAs(object FileName)
		{
			m_fullName = Path.GetFullPath((string)FileName);
			File.WriteAllText(m_fullName, Write());
			Saved = true;
		}

		// The whole document, written as plain text (as SaveAs writes it) to the file given.
		public void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, bool OpenAfterExport, WdExportOptimizeFor OptimizeFor,
			WdExportRange Range, int From, int To, WdExportItem Item, bool IncludeDocProps, bool KeepIRM, WdExportCreateBookmarks CreateBookmarks,
			bool DocStructureTags, bool BitmapMissingFonts, bool UseISO19005_1, object FixedFormatExtClassPtr)
		{
			File.WriteAllText(OutputFileName, Write());
		}

		public void Close(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
		{
			if (SaveChanges is bool && (bool)SaveChanges && m_fullName != null)
			{
				SaveAs(m_fullName);
			}
			m_application.Documents.List.Remove(this);
		}

		internal IEnumerable<Paragraph> AllParagraphs()
		{
			return m_blocks.OfType<Paragraph>();
		}

		// The empty last paragraph, or a new one at the end.
		internal Paragraph NewParagraph()
		{
			Paragraph last = m_blocks.LastOrDefault() as Paragraph;
			if (last == null || last.Range.Text.Length > 0)
			{
				last = new Paragraph(this);
				m_blocks.Add(last);
			}
			return last;
		}

		// Inserts the block after the given one (at the end for null).
		internal void Insert(object after, object block)
		{
			int i = (after == null) ? m_blocks.Count : m_blocks.IndexOf(after) + 1;
			m_blocks.Insert(i, block);
		}

		// The heading number of each numbered paragraph: a paragraph at level L counts one up at L and
		// restarts the levels below it.
		internal Dictionary<Paragraph, string> Numbers()
		{
			Dictionary<Paragraph, string> numbers = new Dictionary<Paragraph, string>();
			int[] counters = new int[10];
			foreach (Paragraph paragraph in AllParagraphs())
			{
				ListFormat list = paragraph.Range.ListFormat;
				if (list.Numbered)
				{
					int level = Math.Max(1, Math.Min(9, list.ListLevelNumber));
					counters[level]++;
					Array.Clear(counters, level + 1, counters.Length - level - 1);
					numbers[paragraph] = string.Join(".", counters.Skip(1).Take(level)) + ". ";
				}
			}
			return numbers;
		}

		internal string Write()
		{
			Dictionary<Paragraph, string> numbers = Numbers();
			StringBuilder text = new StringBuilder();
			foreach (object block in m_blocks)
			{
				Paragraph paragraph = block as Paragraph;
				Table table = block as Table;
				TableOfContents contents = block as TableOfContents;
				if (paragraph != null)
				{
					string number;
					numbers.TryGetValue(paragraph, out number);
					text.Append(number).Append(paragraph.Range.Text.Replace("\r\n", "\n")).Append('\n');
				}
				else if (table != null)
				{
					text.Append(TABLE).Append('\n');
					for (int r = 0; r < table.Cells.GetLength(0); r++)
					{
						for (int c = 0; c < table.Cells.GetLength(1); c++)
						{
							text.Append(c > 0 ? "\t" : "").Append(Cell(table.Cells[r, c].Range.Text));
						}
						text.Append('\n');
					}
					text.Append(TABLE_END).Append('\n');
				}
				else if (contents != null)
				{
					text.Append(contents.Range.Text);
				}
				else
				{
					text.Append(PAGE_BREAK).Append('\n');
				}
			}
			if (m_footer.Range.Text.Length > 0)
			{
				text.Append("[Footer] ").Append(m_footer.Range.Text).Append('\n');
			}
			return text.ToString();
		}

		private static string Cell(string text)
		{
			return text.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ').Replace('\t', ' ');
		}

		internal void Read(string[] lines)
		{
			m_blocks.Clear();
			for (int i = 0; i < lines.Length; i++)
			{
				if (lines[i] == PAGE_BREAK)
				{
					m_blocks.Add(WdBreakType.wdPageBreak);
				}
				else if (lines[i] == TABLE)
				{
					List<string[]> rows = new List<string[]>();
					while (++i < lines.Length && lines[i] != TABLE_END)
					{
						rows.Add(lines[i].Split('\t'));
					}
					Table table = new Table(this, rows.Count, rows.Count == 0 ? 0 : rows.Max(r => r.Length));
					for (int r = 0; r < rows.Count; r++)
					{
						for (int c = 0; c < rows[r].Length; c++)
						{
							table.Cells[r, c].Range.Text = rows[r][c];
						}
					}
					m_blocks.Add(table);
				}
				else
				{
					Paragraph paragraph = new Paragraph(this);
					paragraph.Range.Text = lines[i];
					m_blocks.Add(paragraph);
				}
			}
			m_blocks.Add(new Paragraph(this));
		}
	}

	public class PageSetup
	{
		public WdOrientation Orientation { get; set; }
		public float TopMargin { get; set; }
		public float BottomMargin { get; set; }
		public float LeftMargin { get; set; }
		public float RightMargin { get; set; }
	}

	public class Bookmarks
	{
		// Word's predefined bookmark of the end of a document.
		private const string END_OF_DOC = @"\endofdoc";

		private readonly Document m_document;
		private readonly Dictionary<string, Bookmark> m_bookmarks = new Dictionary<string, Bookmark>(StringComparer.OrdinalIgnoreCase);

		internal Bookmarks(Document document)
		{
			m_document = document;
		}

		public Bookmark Add(string Name, Range Range)
		{
			if (string.IsNullOrEmpty(Name))
			{
				throw new ArgumentException("A bookmark needs a name.");
			}
			Bookmark bookmark = new Bookmark(Range);
			m_bookmarks[Name] = bookmark;
			return bookmark;
		}

		public Bookmark get_Item(ref object Index)
		{
			string name = (string)Index;
			Bookmark bookmark;
			if (name == END_OF_DOC)
			{
				return new Bookmark(m_document.End);
			}
			if (!m_bookmarks.TryGetValue(name, out bookmark))
			{
				throw new ArgumentException("The requested member of the collection does not exist: " + name);
			}
			return bookmark;
		}
	}

	public class Bookmark
	{
		private readonly Range m_range;

		internal Bookmark(Range range)
		{
			m_range = range;
		}

		public Range Range
		{
			get { return m_range; }
		}
	}

	public class Tables
	{
		private readonly Document m_document;

		internal Tables(Document document)
		{
			m_document = document;
		}

		// A table of empty cells at the range (the end of the document for its end).
		public Table Add(Range Range, int NumRows, int NumColumns, ref object DefaultTableBehavior, ref object AutoFitBehavior)
		{
			Table table = new Table(m_document, NumRows, NumColumns);
			m_document.Insert(Range.Block, table);
			return table;
		}
	}

	public class Table
	{
		private readonly Range m_range;
		internal readonly Cell[,] Cells;

		internal Table(Document document, int rows, int columns)
		{
			m_range = new Range(document, this);
			Cells = new Cell[rows, columns];
			for (int r = 0; r < rows; r++)
			{
				for (int c = 0; c < columns; c++)
				{
					Cells[r, c] = new Cell(new Range(document, this));
				}
			}
		}

		public Range Range
		{
			get { return m_range; }
		}

		// By row and column, from 1.
		public Cell Cell(int Row, int Column)
		{
			return Cells[Row - 1, Column - 1];
		}
	}

	public class Cell
	{
		private readonly Range m_range;

		internal Cell(Range range)
		{
			m_range = range;
		}

		public Range Range
		{
			get { return m_range; }
		}
	}

	public class TablesOfContents
	{
		private readonly Document m_document;

		internal TablesOfContents(Document document)
		{
			m_document = document;
		}

		public TableOfContents Add(Range Range)
		{
			TableOfContents contents = new TableOfContents(m_document);
			m_document.Insert(Range.Block, contents);
			contents.Update();
			return contents;
		}
	}

	// Lists the document's headings (paragraphs of the Title and Heading styles) with their numbers.
	public class TableOfContents
	{
		private readonly Document m_document;
		private readonly Range m_range;

		internal TableOfContents(Document document)
		{
			m_document = document;
			m_range = new Range(document, this);
		}

		public Range Range
		{
			get { return m_range; }
		}

		public void Update()
		{
			Dictionary<Paragraph, string> numbers = m_document.Numbers();
			StringBuilder text = new StringBuilder("[Contents]\n");
			foreach (Paragraph paragraph in m_document.AllParagraphs())
			{
				string style = paragraph.Range.Style;
				if (style == "Title" || (style != null && style.StartsWith("Heading")))
				{
					string number;
					numbers.TryGetValue(paragraph, out number);
					text.Append(number).Append(paragraph.Range.Text).Append('\n');
				}
			}
			m_range.Text = text.Append("[/Contents]\n").ToString();
		}

		// Pages are not laid out here, so there are no page numbers to update.
		public void UpdatePageNumbers()
		{
		}
	}
}
