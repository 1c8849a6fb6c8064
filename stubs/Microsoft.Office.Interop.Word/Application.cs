// Stands in for Microsoft Word (its interop assembly and application), which does not exist here. It
// keeps what a report job writes into a document: paragraphs (text, font, style, alignment, heading
// numbers), tables, page breaks, a table of contents and a page number field in the footer. SaveAs and
// ExportAsFixedFormat write them as plain text to the file name given, whatever its extension (.docx,
// .pdf); Documents.Add reads a template in that form (see Document.cs). No Office format is made, and
// formatting is kept on the objects but not saved. Only the members the ProVision reports call, early-bound
// or through InvokeMember, are here.
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Interop.Word
{
	public class Application
	{
		private readonly Documents m_documents;
		private readonly Window m_window = new Window();

		public Application()
		{
			m_documents = new Documents(this);
		}

		public Documents Documents
		{
			get { return m_documents; }
		}

		public Window ActiveWindow
		{
			get { return m_window; }
		}

		public Selection Selection
		{
			get { return m_window.Selection; }
		}

		internal Document ActiveDocument
		{
			get { return m_window.Document; }
			set { m_window.Document = value; }
		}

		// Closes every document without saving.
		public void Quit()
		{
			foreach (Document document in m_documents.List.ToArray())
			{
				document.Close(false);
			}
		}
	}

	public class Documents
	{
		private readonly Application m_application;
		internal readonly List<Document> List = new List<Document>();

		internal Documents(Application application)
		{
			m_application = application;
		}

		// A new document, holding the template's content when a template file is given; it becomes the
		// active document.
		public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
		{
			Document document = new Document(m_application);
			string template = Template as string;
			if (template != null)
			{
				document.Read(File.ReadAllLines(template));
			}
			List.Add(document);
			m_application.ActiveDocument = document;
			return document;
		}
	}

	// The window of the active document; its view decides where the selection is: the end of the
	// document, or its footer.
	public class Window
	{
		private readonly Pane m_pane = new Pane();
		internal Document Document;

		public Pane ActivePane
		{
			get { return m_pane; }
		}

		public Selection Selection
		{
			get
			{
				bool footer = m_pane.View.SeekView == WdSeekView.wdSeekCurrentPageFooter;
				return new Selection(footer ? Document.Footer.Range : Document.End);
			}
		}
	}

	public class Pane
	{
		private readonly View m_view = new View();

		public View View
		{
			get { return m_view; }
		}
	}

	public class View
	{
		public WdSeekView SeekView { get; set; }
	}

	public class Selection
	{
		private readonly Range m_range;

		internal Selection(Range range)
		{
			m_range = range;
		}

		public Range Range
		{
			get { return m_range; }
		}

		public Paragraphs Paragraphs
		{
			get { return m_range.Paragraphs; }
		}

		public Fields Fields
		{
			get { return new Fields(); }
		}
	}

	public class Fields
	{
		// Inserts the field's code, e.g. {PAGE}, at the end of the range's text.
		public void Add(Range Range, ref object Type, ref object Text, ref object PreserveFormatting)
		{
			string code = ((WdFieldType)Type).ToString().Substring("wdField".Length).ToUpperInvariant();
			Range.Text = Range.Text + "{" + code + "}";
		}
	}
}
