// Stands in for Word's ranges and paragraphs (see Application.cs). A range is the text of a paragraph,
// a table, a table cell or a table of contents, with its formatting; the end of a document and its whole
// content are ranges too (what is inserted there goes at the end).
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
	public class Range
	{
		private readonly Document m_document;
		private readonly object m_block;
		private readonly Font m_font = new Font();
		private readonly ParagraphFormat m_format = new ParagraphFormat();
		private readonly ListFormat m_listFormat = new ListFormat();

		// block: the paragraph, table or table of contents the range belongs to; null for the end
		// of the document (and its whole content).
		internal Range(Document document, object block)
		{
			m_document = document;
			m_block = block;
			Text = string.Empty;
		}

		// The paragraph, table or table of contents the range belongs to (null: the end).
		internal object Block
		{
			get { return m_block; }
		}

		public string Text { get; set; }
		public WdColorIndex HighlightColorIndex { get; set; }
		internal string Style { get; private set; }

		public Font Font
		{
			get { return m_font; }
		}

		public ParagraphFormat ParagraphFormat
		{
			get { return m_format; }
		}

		public ListFormat ListFormat
		{
			get { return m_listFormat; }
		}

		// The paragraphs of the document (of the paragraph itself for a paragraph's range).
		public Paragraphs Paragraphs
		{
			get
			{
				Paragraph paragraph = m_block as Paragraph;
				return new Paragraphs(m_document, paragraph == null ? null : new List<Paragraph> { paragraph });
			}
		}

		public void set_Style(ref object style)
		{
			Style = (string)style;
		}

		// A new, empty paragraph after the range.
		public void InsertParagraphAfter()
		{
			m_document.Insert(m_block, new Paragraph(m_document));
		}

		public void InsertBreak(ref object Type)
		{
			m_document.Insert(m_block, (WdBreakType)Type);
		}
	}

	public class Paragraphs
	{
		private readonly Document m_document;
		private readonly List<Paragraph> m_list;

		// list: the paragraphs meant; null for all paragraphs of the document.
		internal Paragraphs(Document document, List<Paragraph> list)
		{
			m_document = document;
			m_list = list;
		}

		private IEnumerable<Paragraph> List
		{
			get { return m_list ?? m_document.AllParagraphs(); }
		}

		public WdParagraphAlignment Alignment
		{
			get
			{
				foreach (Paragraph paragraph in List)
				{
					return paragraph.Format.Alignment;
				}
				return WdParagraphAlignment.wdAlignParagraphLeft;
			}
			set
			{
				foreach (Paragraph paragraph in List)
				{
					paragraph.Format.Alignment = value;
				}
			}
		}

		// A new paragraph at the end of the document; the empty last paragraph when the document ends
		// in one.
		public Paragraph Add(ref object Range)
		{
			return m_document.NewParagraph();
		}
	}

	public class Paragraph
	{
		private readonly Range m_range;

		internal Paragraph(Document document)
		{
			m_range = new Range(document, this);
		}

		public Range Range
		{
			get { return m_range; }
		}

		public ParagraphFormat Format
		{
			get { return m_range.ParagraphFormat; }
		}
	}

	public class ParagraphFormat
	{
		public WdParagraphAlignment Alignment { get; set; }
		public float SpaceAfter { get; set; }
	}

	public class Font
	{
		public string Name { get; set; }
		public float Size { get; set; }
		public int Bold { get; set; }
		public int AllCaps { get; set; }
		public WdColorIndex ColorIndex { get; set; }
	}

	// Heading numbers: a paragraph given the default outline numbering is numbered at its level
	// (1., 1.1., 1.1.1.) among the numbered paragraphs before it.
	public class ListFormat
	{
		internal bool Numbered;

		public int ListLevelNumber { get; set; }

		public void ApplyOutlineNumberDefault()
		{
			Numbered = true;
			if (ListLevelNumber == 0)
			{
				ListLevelNumber = 1;
			}
		}
	}
}
