using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.PVNExcelViewer;
using Microsoft.Office.Interop.Excel;
using ProVision.Tests;
using Xunit;
using static ProVision.Tests.Diagrams;
using static ProVision.Tests.Dialogs;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace ExcelTools.Tests
{
	// PVN Excel Viewer behind its licence check: MainForm run as Main runs it, on a table written with the PVN
	// stand-in; the user's edits and the closing of the workbook are made through the Excel stand-in on the
	// viewer's thread, where Excel's events come.
	public class ExcelViewerTests : IDisposable
	{
		private const int EXTENSION = 0x00010000, NAME = 0x00020000, GENERATED = 1;

		private readonly string m_dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly string m_table;
		private MainForm m_form;

		public ExcelViewerTests()
		{
			Directory.CreateDirectory(m_dir);
			m_table = Path.Combine(m_dir, "station.tbl");
			WriteForm(m_table,
				new object[] { EXTENSION, "100", NAME, "Anne" },
				new object[] { EXTENSION, "101", NAME, "Bob", GENERATED, "y" });
		}

		public void Dispose()
		{
			Directory.Delete(m_dir, true);
		}

		// The sheet holds a title row and the table's records; closed unchanged, nothing is asked.
		[Fact]
		public void TableIsShownInSheet()
		{
			Start(false);
			Worksheet sheet = Field<Worksheet>(Controller.Instance, "m_sheet");

			Assert.Equal("station", sheet.Name);
			Assert.Equal(new[] { "00010000", "00020000", "00000001", "100", "Anne", null, "101", "Bob", "y" },
				from r in new[] { 1, 2, 3 } from c in new[] { 1, 2, 3 } select (string)((Range)sheet.Cells[r, c]).Value2);
			Assert.Empty(OnViewer(book => book.Close(), null));
		}

		// An edited cell, the workbook closed, Yes: the table holds the edit, the edited record is marked to
		// send (hasGenerated keeps that field out of the sheet) and keeps the fields the sheet does not show.
		[Fact]
		public void EditSavedOnClose()
		{
			Start(true);
			List<string> messages = OnViewer(book => { ((Range)SheetOf(book).Cells[3, 2]).Value2 = "Robert"; book.Close(); }, text => DialogResult.Yes);

			Assert.Equal(new[] { "Do you want to save?" }, messages);
			Assert.Equal(new[] { "100 Anne ", "101 Robert n" }, ExcelImporterTests.Read(m_table).Select(r => r.Get(EXTENSION) + " " + r.Get(NAME) + " " + r.Get(GENERATED)));
		}

		// No leaves the table as it was.
		[Fact]
		public void EditDroppedOnNo()
		{
			byte[] before = File.ReadAllBytes(m_table);
			Start(true);
			List<string> messages = OnViewer(book => { ((Range)SheetOf(book).Cells[3, 2]).Value2 = "Robert"; book.Close(); }, text => DialogResult.No);

			Assert.Equal(new[] { "Do you want to save?" }, messages);
			Assert.Equal(before, File.ReadAllBytes(m_table));
		}

		// Save in Excel writes the sheet to the table at once (no workbook file); closed after, nothing is asked.
		[Fact]
		public void SaveWritesTable()
		{
			Start(true);
			List<string> messages = OnViewer(book =>
			{
				((Range)SheetOf(book).Cells[2, 2]).Value2 = "Ann";
				book.Save();
				Assert.Equal(new[] { "100 Ann n", "101 Bob y" }, ExcelImporterTests.Read(m_table).Select(r => r.Get(EXTENSION) + " " + r.Get(NAME) + " " + r.Get(GENERATED)));
				book.Close();
			}, null);

			Assert.Empty(messages);
			Assert.Single(Directory.GetFiles(m_dir));
		}

		// A row whose key repeats another asks ContinueSaveDialog: Yes saves without it.
		[Fact]
		public void DuplicateKeyLeftOutOnSave()
		{
			Start(true);
			List<string> messages = OnViewer(book => { ((Range)SheetOf(book).Cells[3, 1]).Value2 = "100"; book.Close(); }, text => DialogResult.Yes);

			Assert.Equal(2, messages.Count);
			Assert.StartsWith("Duplicate key '100'\n\nDo you want to save without this record?", messages[1]);
			Assert.Equal(new[] { "100 Anne" }, ExcelImporterTests.Read(m_table).Select(r => r.Get(EXTENSION) + " " + r.Get(NAME)));
		}

		// Cancel while the table loads ends the viewer before Excel shows it.
		[Fact]
		public void CancelEndsLoad()
		{
			Start(false, () => Call(m_form, "Cancel_Clicked"));

			Pump(() => m_form.IsDisposed);
			Assert.Null(Field<Workbook>(Controller.Instance, "m_book").Application.ActiveWorkbook);
		}

		// Creates and shows the main form as Main does once the licence check has passed (with the flags "hasKey"
		// and "hasGenerated" or none), and waits until Excel shows the table.
		private void Start(bool flags, Action before = null)
		{
			m_form = new MainForm(m_table, flags, false, flags);
			if (before != null)
				before();
			m_form.Show();
			if (before == null)
				Pump(() => Field<Application>(Controller.Instance, "m_excel")?.Visible == true);
		}

		// Runs the user's part, answering the viewer's message boxes, and waits for the viewer to end.
		private List<string> OnViewer(Action<Workbook> user, Func<string, DialogResult> reply)
		{
			Workbook book = Field<Workbook>(Controller.Instance, "m_book");
			List<string> messages = Dialogs.Run(() => user(book), null, reply);
			Pump(() => m_form.IsDisposed);
			Assert.Null(Field<Application>(Controller.Instance, "m_excel"));
			return messages;
		}

		// Handles the viewer's messages (from its worker, and its end) until the condition holds.
		private static void Pump(Func<bool> until)
		{
			for (int i = 0; i < 600 && !until(); i++)
			{
				System.Windows.Forms.Application.DoEvents();
				Thread.Sleep(50);
			}
			Assert.True(until());
		}

		private static Worksheet SheetOf(Workbook book)
		{
			return (Worksheet)book.Worksheets[1];
		}
	}
}
