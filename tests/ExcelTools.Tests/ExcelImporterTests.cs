using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.PVNExcelImporter;
using Galdevia.ProVision.PVNExcelImporter.Model;
using PVNExcelImporter;
using PVN;
using ProVision.Tests;
using Xunit;
using static ProVision.Tests.Diagrams;
using static ProVision.Tests.Dialogs;

namespace ExcelTools.Tests
{
	// PVN Excel Importer (no licence check): MainForm started on a config's analysis table, as Main does, and a
	// Report Hub workbook in the Excel stand-in's plain text form.
	public class ExcelImporterTests : IDisposable
	{
		// ExcelImporter's FIDs: the location key, then the first row of each data column (a row below adds 1).
		private const int DIALPLAN_KEY = 1996553984, DIALED = 1812004609, TOTAL_LENGTH = -331809023, CALL_TYPE = 1812135681;
		private const int CALLTYPE_KEY = 1963065088, CT_DIALED = 1963130625, CT_MIN = -2139029759, CT_TYPE_4 = 1963917057;

		private readonly string m_dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly string m_config;
		private readonly string m_workbook;

		public ExcelImporterTests()
		{
			Microsoft.VisualBasic.Interaction.CreateObject("Excel.Application");
			m_config = Path.Combine(m_dir, "Lab.prj", "Sw1.swi", "Cfg1.cfg");
			Directory.CreateDirectory(m_config);
			m_workbook = Path.Combine(m_dir, "Dial Plan Analysis Report.xls");
		}

		public void Dispose()
		{
			Directory.Delete(m_dir, true);
		}

		// Browse picks the workbook; Import merges its locations into the table: location 1 changed (its rows
		// replaced, the rest cleared), 2 added, 3 left as it was, each imported one marked to send.
		[Fact]
		public void DialPlanImportAddsAndChangesLocations()
		{
			string table = Path.Combine(m_config, "dialplan analysis.tbl");
			WriteForm(table,
				new object[] { DIALPLAN_KEY, "1", DIALED, "8", TOTAL_LENGTH, "1", CALL_TYPE, "ext", DIALED + 1, "7", TOTAL_LENGTH + 1, "1" },
				new object[] { DIALPLAN_KEY, "3", DIALED, "5", TOTAL_LENGTH, "4", CALL_TYPE, "ext" });
			WriteWorkbook("dialplan analysis", "Location\tDialed String\tTotal Length\tCall Type", "1\t9\t3\tfac", "2\t4\t4\text", "2\t6\t4\text");

			MainForm form = new MainForm(table);
			form.Show();
			Assert.Contains("Project:  Lab\nDevice:   Sw1\nConfig:   Cfg1", Field<Label>(form, "m_labelImportDesc").Text);
			Dialogs.Run(() => Call(form, "m_buttonBrowse_Click"), dialog => Dialogs.ChooseFile(dialog, m_workbook));
			List<string> messages = Import(form);

			Assert.Equal("The Excel file has been successfully imported into \"dialplan analysis\" table.\n\n" +
				"Added records: 1\nModified records: 1\nRecords not modified: 1", messages.Single());
			Assert.True(form.IsDisposed);
			List<TableRecord> records = Read(table);
			Assert.Equal(new[] { "1", "3", "2" }, records.Select(r => r.Get(DIALPLAN_KEY)));
			Assert.Equal(new[] { "9", "3", "fac", "", "", "n" }, new[] { DIALED, TOTAL_LENGTH, CALL_TYPE, DIALED + 1, TOTAL_LENGTH + 1, 1 }.Select(records[0].Get));
			Assert.Equal(new[] { "5", "4", "ext", "" }, new[] { DIALED, TOTAL_LENGTH, CALL_TYPE, 1 }.Select(records[1].Get));
			Assert.Equal(new[] { "4", "6", "4", "4", "ext", "ext", "n" }, new[] { DIALED, DIALED + 1, TOTAL_LENGTH, TOTAL_LENGTH + 1, CALL_TYPE, CALL_TYPE + 1, 1 }.Select(records[2].Get));
		}

		// A call type workbook goes into the calltype analysis table, which the import makes.
		[Fact]
		public void CallTypeImportWritesNewTable()
		{
			string table = Path.Combine(m_config, "calltype analysis.tbl");
			WriteWorkbook("calltype analysis",
				"Location\tDialed String\tMin\tMax\tDelete 1\tInsert 1\tType 1\tDelete 2\tInsert 2\tType 2\tDelete 3\tInsert 3\tType 3\tDelete 4\tInsert 4\tType 4",
				"all\t0\t4\t10\t1\t\t\t\t\t\t\t\t\t\t\tintl");

			MainForm form = new MainForm(table);
			form.Show();
			Field<TextBox>(form, "m_textBoxFile").Text = m_workbook;
			List<string> messages = Import(form);

			Assert.Contains("Added records: 1\nModified records: 0\nRecords not modified: 0", messages.Single());
			TableRecord record = Read(table).Single();
			Assert.Equal(new[] { "all", "0", "4", "intl", "", "n" }, new[] { CALLTYPE_KEY, CT_DIALED, CT_MIN, CT_TYPE_4, CT_DIALED + 1, 1 }.Select(record.Get));
		}

		// A workbook not in Report Hub's form is refused with its message, and the table stays as it was.
		[Theory]
		[InlineData("Sheet1", "Location\tDialed String\tTotal Length\tCall Type", "Error finding Excel Worksheet \"dialplan analysis\".")]
		[InlineData("dialplan analysis", "Location\tDialed\tTotal Length\tCall Type", "Incorrect format.")]
		[InlineData("dialplan analysis", "Location\tDialed String\tTotal Length\tCall Type", "Excel file is empty.")]
		public void WorkbookNotFromReportHubIsRefused(string sheet, string header, string error)
		{
			string table = Path.Combine(m_config, "dialplan analysis.tbl");
			WriteForm(table, new object[] { DIALPLAN_KEY, "1", DIALED, "8" });
			byte[] before = File.ReadAllBytes(table);
			WriteWorkbook(sheet, header);

			MainForm form = new MainForm(table);
			form.Show();
			Field<TextBox>(form, "m_textBoxFile").Text = m_workbook;
			List<string> messages = Import(form);

			Assert.StartsWith(error, messages.Single());
			Assert.Equal(before, File.ReadAllBytes(table));
		}

		// OK refuses a table that ProVision holds open, and a workbook that is not there.
		[Fact]
		public void LockedTableOrMissingWorkbookIsRefused()
		{
			string table = Path.Combine(m_config, "dialplan analysis.tbl");
			WriteForm(table, new object[] { DIALPLAN_KEY, "1" });
			WriteWorkbook("dialplan analysis", "Location\tDialed String\tTotal Length\tCall Type", "1\t9\t3\tfac");
			MainForm form = new MainForm(table);
			form.Show();
			TextBox file = Field<TextBox>(form, "m_textBoxFile");

			file.Text = m_workbook + ".missing";
			List<string> messages = Import(form);
			file.Text = m_workbook;
			using (new FileStream(table, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
				messages.AddRange(Import(form));

			Assert.Equal(new[] {
				"The specified Excel file\n\n" + m_workbook + ".missing\n\ndoes not exist.",
				"Cannot open \"dialplan analysis\" table.\nCheck that the table is not opened by ProVision." }, messages);
			Assert.Equal("1", Read(table).Single().Get(DIALPLAN_KEY));
			form.Close();
		}

		// Cancel, seen before Excel starts, ends the import as cancelled (ImportForm's Cancel, which MainForm
		// tells as "You have cancelled the import.") and leaves the table.
		[Fact]
		public void CancelledImportLeavesTable()
		{
			string table = Path.Combine(m_config, "dialplan analysis.tbl");
			WriteForm(table, new object[] { DIALPLAN_KEY, "1", DIALED, "8" });
			byte[] before = File.ReadAllBytes(table);
			WriteWorkbook("dialplan analysis", "Location\tDialed String\tTotal Length\tCall Type", "1\t9\t3\tfac");
			BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
			worker.CancelAsync();
			DoWorkEventArgs e = new DoWorkEventArgs(null);

			new ExcelImporter().Run(new ImportForm(table, m_workbook, ExcelImporter.IMPORT_TYPE.DialplanAnalysis), worker, e);

			Assert.True(e.Cancel);
			Assert.Equal(before, File.ReadAllBytes(table));
		}

		// Help on either form says where it looked for the help file, which is not in the tree.
		[Fact]
		public void HelpSaysWhereItLooked()
		{
			string table = Path.Combine(m_config, "dialplan analysis.tbl");
			MainForm form = new MainForm(table);
			ImportForm import = new ImportForm(table, m_workbook, ExcelImporter.IMPORT_TYPE.DialplanAnalysis);

			List<string> messages = Dialogs.Run(() => { Call(form, "DisplayHelp"); Call(import, "DisplayHelp"); });

			Assert.Equal(2, messages.Count(m => m == "The ProVision Excel Importer help file '" + Galdevia.ProVision.PVNExcelImporter.Model.Config.HelpPath + "' cannot be found!"));
			form.Dispose();
			import.Dispose();
		}

		// Clicks Import; the import dialog, which MainForm leaves undisposed with its animation running, is disposed after.
		private static List<string> Import(MainForm form)
		{
			ImportForm import = null;
			List<string> messages = Dialogs.Run(() => Call(form, "m_buttonOk_Click"), dialog => import = (ImportForm)dialog);
			if (import != null)
				import.Dispose();
			return messages;
		}

		private void WriteWorkbook(string sheet, params string[] rows)
		{
			File.WriteAllLines(m_workbook, new[] { "[Sheet] " + sheet }.Concat(rows));
		}

		internal static List<TableRecord> Read(string file)
		{
			List<TableRecord> records = new List<TableRecord>();
			Table table = new TableClass();
			Assert.True(table.Open(Path.GetFileNameWithoutExtension(file), file));
			for (table.First(); !table.Eof; )
			{
				TableRecord record = new TableRecordClass();
				table.Read(record);
				records.Add(record);
			}
			table.Close();
			return records;
		}
	}
}
