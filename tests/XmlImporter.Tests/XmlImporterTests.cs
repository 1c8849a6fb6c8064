using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.PvnData;
using Galdevia.ProVision.XMLDataImporter;
using Galdevia.ProVision.XMLDataImporter.Data;
using Galdevia.ProVision.XMLDataImporter.Model;
using Microsoft.Win32;
using ProVision.Tests;
using Xunit;
using Form = System.Windows.Forms.Form;
using static ProVision.Tests.Dialogs;

namespace XmlImporter.Tests
{
	// The XML Data Importer's jobs through its forms as Main and Load create them (main form, then
	// the load, selection and import dialogs), on a config and data files the test makes, with the
	// shipped model (Data/XMLImporter/model.xml).
	public class XmlImporterTests : IDisposable
	{
		// Two stations (their extension is in the command), two registered IP stations (the second
		// one not registered) and a command the model does not know.
		private const string STATIONS = @"<DataSet>
<Record><Command> display station 1000 </Command>
 <Field><ID>00020000</ID><Value>Anne Lee</Value></Field>
 <Field><ID>00030000</ID><Value>9611</Value></Field>
 <Field><ID>00040000</ID><Value>01A0101</Value></Field>
 <Field><ID>00050000</ID><Value>555-01 23</Value></Field>
 <Field><ID>00060000</ID><Value>R12</Value></Field></Record>
<Record><Command>display station 1001</Command>
 <Field><ID>00020000</ID><Value>Bob Ray</Value></Field></Record>
<Record><Command>list registered-ip-stations</Command>
 <Field><ID>00010000</ID><Value>1000</Value></Field>
 <Field><ID>00020000</ID><Value>10.0.0.5</Value></Field>
 <Field><ID>00030000</ID><Value>Yes</Value></Field>
 <Field><ID>00140000</ID><Value>2</Value></Field></Record>
<Record><Command>list registered-ip-stations</Command>
 <Field><ID>00010000</ID><Value>1001</Value></Field>
 <Field><ID>00030000</ID><Value>no</Value></Field></Record>
<Record><Command>display system-parameters features</Command>
 <Field><ID>00010000</ID><Value>y</Value></Field></Record>
</DataSet>";

		// Hunt group 5 with two member rows (the low byte of a member field's ID is its row).
		private const string HUNT_GROUPS = @"<DataSet>
<Record><Command>display hunt-group 5</Command>
 <Field><ID>00020000</ID><Value>Sales</Value></Field>
 <Field><ID>00030001</ID><Value>2001</Value></Field>
 <Field><ID>00040001</ID><Value>Bob</Value></Field>
 <Field><ID>00030002</ID><Value>2002</Value></Field>
 <Field><ID>00040002</ID><Value>Eve</Value></Field></Record>
</DataSet>";

		private readonly string m_root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly object m_projectsPath = BaseConfig.PVRegKey.GetValue("ProjectsPath");
		private readonly string m_config;
		private readonly string m_xml;
		private bool m_later;

		public XmlImporterTests()
		{
			m_config = Path.Combine(m_root, "projects", "Lab.prj", "Sw1.swi", "Cfg1.cfg");
			m_xml = Path.Combine(m_root, "xml");
			Directory.CreateDirectory(m_config);
			Directory.CreateDirectory(m_xml);
			BaseConfig.PVRegKey.SetValue("ProjectsPath", Path.Combine(m_root, "projects"));
		}

		public void Dispose()
		{
			RegistryKey key = BaseConfig.PVRegKey;
			if (m_projectsPath == null)
			{
				key.DeleteValue("ProjectsPath", false);
			}
			else
			{
				key.SetValue("ProjectsPath", m_projectsPath);
			}
			Directory.Delete(m_root, true);
		}

		// Load lists each file's commands with the model's table; a malformed file is an error in
		// the log (shown with an icon) and the others load. Log saves the log as a workbook, and
		// Cancel after the load ends the import ("Import aborted.").
		[Fact]
		public void LoadListsCommandsLogsMalformedFileAndSavesLogReport()
		{
			Write("stations.xml", STATIONS);
			Write("broken.xml", "<DataSet><Record><Command>display station 1</Command></DataSet>");
			XMLImportDataSet data = null;
			object icon = null;
			string report = null;

			List<string> messages = Run(dialog =>
			{
				if (!Done(dialog) || data != null)
				{
					return;
				}
				data = Field<XMLImportDataSet>(dialog, "m_data");
				icon = Field<DataGridView>(dialog, "m_dataGridViewEventLog").Rows[1].Cells[0].FormattedValue;
				Later(dialog, () =>
				{
					Field<Button>(dialog, "mButtonLog").PerformClick();
					report = Field<string>(Field<object>(dialog, "m_Report"), "m_reportFilePath");
					Field<Button>(dialog, "m_buttonCancel").PerformClick();
				});
			});

			Assert.Equal(new[] { "stations.xml|display station|station", "stations.xml|list registered-ip-stations|ip station", "stations.xml|display system-parameters features|" },
				data.Selection.Rows.Cast<DataRow>().Select(r => r["File"] + "|" + r["Command"] + "|" + r["Table"]));
			DataRow[] log = data.Log.Rows.Cast<DataRow>().ToArray();
			Assert.Equal(new[] { "Info", "Error", "Info" }, log.Select(r => (string)r["Severity"]));
			Assert.StartsWith("broken.xml cannot be loaded: ", (string)log[1]["Description"]);
			Assert.Equal("stations.xml: 5 records loaded.", log[2]["Description"]);
			Assert.IsAssignableFrom<Image>(icon);
			string[] sheet = File.ReadAllLines(report);
			Assert.EndsWith(".xls", report);
			Assert.Contains("Severity\tDescription", sheet);
			Assert.Contains("Error\t" + log[1]["Description"], sheet);
			Assert.Equal("Import aborted.", messages.Last());
		}

		// Cancel while loading stops before the next file; Next stays disabled and the import is
		// aborted.
		[Fact]
		public void CancelDuringLoadStopsLoading()
		{
			Write("a.xml", STATIONS);
			Write("b.xml", HUNT_GROUPS);
			XMLImportDataSet data = null;
			bool nextEnabled = true;
			LogEventDelegate cancel = (level, description) =>
			{
				if (description.StartsWith("a.xml"))
				{
					Form dialog = Application.OpenForms.OfType<ProcessingForm>().Single();
					dialog.Invoke((Action)(() => Field<Button>(dialog, "m_buttonCancel").PerformClick()));
				}
			};

			XMLImportDataSet.LogEvent += cancel;
			List<string> messages;
			try
			{
				messages = Run(dialog =>
				{
					if (Done(dialog))
					{
						data = Field<XMLImportDataSet>(dialog, "m_data");
						nextEnabled = Field<Button>(dialog, "m_buttonNext").Enabled;
						Field<Button>(dialog, "m_buttonCancel").PerformClick();
					}
				});
			}
			finally
			{
				XMLImportDataSet.LogEvent -= cancel;
			}

			Assert.True(data.Canceled);
			Assert.False(nextEnabled);
			Assert.All(data.Selection.Rows.Cast<DataRow>(), r => Assert.Equal("a.xml", r["File"]));
			Assert.Equal("Warning: Load canceled.", data.Log.Rows.Cast<DataRow>().Select(r => r["Severity"] + ": " + r["Description"]).Last());
			Assert.Equal(new[] { "Import aborted." }, messages);
		}

		// The selection starts at the model's tables; All takes every command (an unknown one into
		// a table of its own name), None none, Tables the model's tables again.
		[Fact]
		public void SelectionButtonsSetTablesByModel()
		{
			Write("stations.xml", STATIONS);
			List<string> tables = new List<string>();

			List<string> messages = Run(dialog =>
			{
				if (!(dialog is SelectionForm))
				{
					Next(dialog);
					return;
				}
				XMLImportDataSet data = Field<XMLImportDataSet>(dialog, "m_data");
				tables.Add(string.Join("|", data.Selection.Rows.Cast<DataRow>().Select(r => r["Table"])));
				foreach (string button in new[] { "m_buttonAll", "m_buttonNone", "m_buttonTables" })
				{
					Field<Button>(dialog, button).PerformClick();
					tables.Add(string.Join("|", data.Selection.Rows.Cast<DataRow>().Select(r => r["Table"])));
				}
				Field<Button>(dialog, "m_buttonCancel").PerformClick();
			});

			Assert.Equal(new[] { "station|ip station|", "station|ip station|display system-parameters features", "||", "station|ip station|" }, tables);
			Assert.Equal(new[] { "Import aborted." }, messages);
		}

		// Import writes each command's records into its table by the model: the key from the command,
		// Remove, Exclude and AddFid on the station fields, ConditionInclude and RemoveFid on the IP
		// stations, the unknown command as it is; each record marked to send (FID 1 "n").
		[Fact]
		public void ImportWritesRecordsByModel()
		{
			Write("stations.xml", STATIONS);

			List<string> messages = Run(dialog => Next(dialog, selection => Field<Button>(selection, "m_buttonAll").PerformClick()));

			Assert.Empty(messages);
			Assert.Equal(new[] { "1=n 10000=1000 20000=Anne Lee 30000=9611 50000=5550123 70000=R12", "1=n 10000=1001 20000=Bob Ray" }, Records("station"));
			Assert.Equal(new[] { "1=n 10000=1000 20000=10.0.0.5 40000=2" }, Records("ip station"));
			Assert.Equal(new[] { "1=n 10000=y" }, Records("display system-parameters features"));
		}

		// Without Delete Existing Records a record with the same key is updated and the others kept;
		// with it (the default) the table holds the imported records only.
		[Fact]
		public void DeleteExistingRecordsReplacesTableRecords()
		{
			Write("stations.xml", STATIONS);
			RecordTable table = new RecordTable(Path.Combine(m_config, "station.tbl"));
			table.Open();
			table.Append(new Dictionary<int, string> { { 0x10000, "1000" }, { 0x20000, "Old" }, { 0x80000, "kept" } });
			table.Append(new Dictionary<int, string> { { 0x10000, "2000" }, { 0x20000, "Other" } });
			table.Close();

			Run(dialog => Next(dialog, selection => Field<CheckBox>(selection, "m_checkBoxDelete").Checked = false));
			string[] merged = Records("station");
			Run(dialog => Next(dialog));

			Assert.Equal(new[] { "1=n 10000=1000 20000=Anne Lee 30000=9611 50000=5550123 70000=R12 80000=kept", "10000=2000 20000=Other", "1=n 10000=1001 20000=Bob Ray" }, merged);
			Assert.Equal(new[] { "1=n 10000=1000 20000=Anne Lee 30000=9611 50000=5550123 70000=R12", "1=n 10000=1001 20000=Bob Ray" }, Records("station"));
		}

		// A scroll command gives a record for each of its rows, with the command's fields and key.
		[Fact]
		public void ScrollCommandExpandsToRecordPerRow()
		{
			Write("hunt.xml", HUNT_GROUPS);

			Assert.Empty(Run(dialog => Next(dialog)));

			Assert.Equal(new[] { "1=n 10000=5 20000=Sales 30001=2001 40001=Bob", "1=n 10000=5 20000=Sales 30001=2002 40001=Eve" }, Records("hunt group member"));
		}

		// Help on the main form and on each step says where it looked for the help file, which is
		// not in the tree.
		[Fact]
		public void HelpSaysWhereItLooked()
		{
			Write("stations.xml", STATIONS);
			HashSet<Form> helped = new HashSet<Form>();

			List<string> messages = Dialogs.Run(() => Call(new XMLImporterMainForm(), "DisplayHelp"));
			messages.AddRange(Run(dialog =>
			{
				if ((dialog is SelectionForm || Done(dialog)) && helped.Add(dialog))
				{
					Later(dialog, () => Call(dialog, "DisplayHelp"));
					return;
				}
				Next(dialog);
			}));

			string message = string.Format("The {0} help file '{1}' cannot be found!", Config.ToolName, Config.HelpPath);
			Assert.Equal(new[] { message, message, message, message }, messages);
		}

		// Browse takes the folder chosen in the folder dialog; one whose path is over 118 characters
		// is refused with a warning.
		[Fact]
		public void BrowseWarnsOfTooLongPath()
		{
			string tooLong = Path.Combine(m_xml, new string('x', 120 - m_xml.Length));
			Directory.CreateDirectory(tooLong);
			XMLImporterMainForm form = new XMLImporterMainForm();
			form.Show();
			TextBox directory = Field<TextBox>(form, "mDirectoryText");
			List<string> messages = new List<string>();

			foreach (string folder in new[] { tooLong, m_xml })
			{
				// The dialog opens at the folder in the box; OK chooses it.
				directory.Text = folder;
				messages.AddRange(Dialogs.Run(Field<Button>(form, "m_buttonBrowse").PerformClick,
					dialog => Controls(dialog).OfType<Button>().Single(b => b.Text == "OK").PerformClick()));
			}
			form.Close();

			Assert.Equal(new[] { "The specified path is too long. It should not exceed 118 characters." }, messages);
		}

		private static IEnumerable<Control> Controls(Control parent)
		{
			return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
		}

		private void Write(string name, string content)
		{
			File.WriteAllText(Path.Combine(m_xml, name), content);
		}

		// Chooses the config and the data folder on the main form and clicks Load; answer is given
		// the modal dialogs of the steps (never while it is still answering one).
		private List<string> Run(Action<Form> answer)
		{
			XMLImporterMainForm form = new XMLImporterMainForm();
			form.Show();
			TreeView tree = Field<TreeView>(form, "m_treeViewConfigs");
			tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
			Field<TextBox>(form, "mDirectoryText").Text = m_xml;
			bool answering = false;
			try
			{
				return Dialogs.Run(Field<Button>(form, "mButtonOK").PerformClick, dialog =>
				{
					if (answering || m_later)
					{
						return;
					}
					answering = true;
					try
					{
						answer(dialog);
					}
					finally
					{
						answering = false;
					}
				});
			}
			finally
			{
				form.Close();
			}
		}

		// Runs action after the answer, so that the message boxes it shows are answered; meanwhile no
		// dialog is.
		private void Later(Form dialog, Action action)
		{
			m_later = true;
			dialog.BeginInvoke((Action)(() =>
			{
				try
				{
					action();
				}
				finally
				{
					m_later = false;
				}
			}));
		}

		// Goes on to the next step: the selection after select, a load or import once it is done.
		private static void Next(Form dialog, Action<Form> select = null)
		{
			if (dialog is SelectionForm && select != null)
			{
				select(dialog);
			}
			if (dialog is SelectionForm || Done(dialog))
			{
				Field<Button>(dialog, "m_buttonNext").PerformClick();
			}
		}

		// A load or import has ended (Cancel closes the dialog) and its worker has stopped.
		private static bool Done(Form dialog)
		{
			return dialog is ProcessingForm && Field<Button>(dialog, "m_buttonCancel").DialogResult == DialogResult.Cancel
				&& !Field<BackgroundWorker>(dialog, "mLoadThread").IsBusy;
		}

		// The records of a table of the config, each as its FIDs (hex, in order) and values.
		private string[] Records(string name)
		{
			RecordTable table = new RecordTable(Path.Combine(m_config, name + ".tbl"));
			Assert.True(table.Open());
			List<string> records = new List<string>();
			while (!table.Eof())
			{
				Dictionary<int, string> record = new Dictionary<int, string>();
				table.Read(record);
				records.Add(string.Join(" ", record.OrderBy(f => f.Key).Select(f => f.Key.ToString("x") + "=" + f.Value)));
			}
			table.Close();
			return records.ToArray();
		}
	}
}
