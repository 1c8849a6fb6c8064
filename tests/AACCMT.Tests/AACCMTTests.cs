/*
 * Tests of the AACC Migration Tool's create, modify, load and check paths and of its options
 * form's input checks, run on a temporary projects tree. The constructor points the ProjectsPath
 * registry value at a fresh temp folder and writes model.tbl and station.tbl under
 * Lab.prj/Sw1.swi/Cfg.cfg. It also subscribes to AACCDataSet.LogEvent so that log lines gather in
 * m_log. Dispose unsubscribes, puts the registry value back and deletes the folder. The UI tests
 * drive dialogs through Dialogs.Run with a callback that answers each dialog, and the results are
 * read back from station.tbl through BaseDevice.LoadForm.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.AACCMT.Data;
using Galdevia.ProVision.AACCMT.UI;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using ProVision.Tests;
using Xunit;
using Form = System.Windows.Forms.Form;
using static ProVision.Tests.Dialogs;

namespace AACCMT.Tests
{
	// The AACC Migration Tool behind its licence check, on a CM config (Lab.prj/Sw1.swi/Cfg.cfg) with a model
	// table and a station table that the test writes.
	public class AACCMTTests : IDisposable
	{
		/// <summary>
		/// Field IDs of NetTableRecord entries: MODEL_FID names a model, EXTENSION_FID and NAME_FID
		/// key a station, and TYPE_FID holds the set type in both tables.
		/// </summary>
		private const int MODEL_FID = 3, EXTENSION_FID = -2147090688, NAME_FID = -2147221760, TYPE_FID = 5242624;

		private readonly string m_root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		/// <summary>
		/// Read before the constructor overwrites it; null means the value did not exist, and
		/// Dispose then deletes it instead of restoring it.
		/// </summary>
		private readonly object m_projectsPath = BaseConfig.PVRegKey.GetValue("ProjectsPath");
		private readonly string m_config;
		private readonly List<string> m_log = new List<string>();
		/// <summary>
		/// Kept so that Dispose removes the same delegate instance from the static event; otherwise
		/// later tests would still append to this test's log.
		/// </summary>
		private readonly LogEventDelegate m_logged;

		public AACCMTTests()
		{
			// Set before any tool code resolves project paths, so that "-p Lab -s Sw1 -c Cfg" and
			// the config paths land under m_root.
			BaseConfig.PVRegKey.SetValue("ProjectsPath", m_root);
			m_config = Path.Combine(m_root, "Lab.prj", "Sw1.swi", "Cfg.cfg");
			Directory.CreateDirectory(m_config);
			Save("model", Record(MODEL_FID, "Agent", TYPE_FID, "9608SIP"));
			// Station 101's name fits neither "First Last" nor "Last, First", so the check test
			// flags it. The load test also uses its extension as a DN already present in the
			// workbook.
			Save("station", Record(EXTENSION_FID, "100", NAME_FID, "Smith, John", TYPE_FID, "9611"), Record(EXTENSION_FID, "101", NAME_FID, "bad_name!", TYPE_FID, "9611"));
			// Lines read "level: text", for example "Warning: ...", which is the form the
			// assertions match.
			m_logged = (level, text) => m_log.Add(level + ": " + text);
			AACCDataSet.LogEvent += m_logged;
		}

		public void Dispose()
		{
			AACCDataSet.LogEvent -= m_logged;
			if (m_projectsPath == null)
				BaseConfig.PVRegKey.DeleteValue("ProjectsPath", false);
			else
				BaseConfig.PVRegKey.SetValue("ProjectsPath", m_projectsPath);
			Directory.Delete(m_root, true);
		}

		// Create: typed extensions, the model assigned in the map dialog, the station table written; Log report.
		[Fact]
		public void CreateAgentStationsFromMainForm()
		{
			MainForm form = new MainForm(new[] { "-p", "Lab", "-s", "Sw1", "-c", "Cfg" }, 0);
			form.Show();
			HashSet<Form> answered = new HashSet<Form>();
			// The callback can see the same open dialog again, so the answered set makes each
			// dialog get handled only once.
			Dialogs.Run(() => Call(form, "mNextButton_Click"), dialog =>
			{
				if (answered.Contains(dialog))
					return;
				if (dialog is OptionsForm)
				{
					answered.Add(dialog);
					Field<RadioButton>(dialog, "m_radioCreate").Checked = true;
					Field<TextBox>(dialog, "m_txtExtensionRange").Text = "200,300-301";
					Later(dialog, () => Field<Button>(dialog, "mOKButton").PerformClick());
				}
				else if (dialog is ProcessingDialog && !Field<BackgroundWorker>(dialog, "mLoadThread").IsBusy && Field<Button>(dialog, "mButtonLog").Enabled)
				{
					// A processing step is answered only after its worker has finished and its Log
					// button is enabled. CreateTable is the last step, so it is cancelled to
					// close, while the earlier steps go Next.
					answered.Add(dialog);
					bool final = dialog is CreateTable;
					Later(dialog, () =>
					{
						Field<Button>(dialog, "mButtonLog").PerformClick();
						Field<Button>(dialog, final ? "m_buttonCancel" : "m_buttonNext").PerformClick();
					});
				}
				else if (dialog is MapDialog)
				{
					answered.Add(dialog);
					Later(dialog, () =>
					{
						Field<Button>(dialog, "m_buttonSelectAll").PerformClick();
						// Every selected station gets the model "Agent", whose type 9608SIP the
						// new stations then carry.
						Field<ComboBox>(dialog, "m_comboBoxModel").SelectedValue = "Agent";
						Field<Button>(dialog, "m_buttonAssign").PerformClick();
						Field<Button>(dialog, "m_buttonNext").PerformClick();
					});
				}
			});
			form.Close();

			// The two existing stations are kept. "200,300-301" expands to 200, 300 and 301, and
			// each new station takes its extension as its name, so the report counts 3.
			Assert.Equal(new[] { "100:Smith, John:9611", "101:bad_name!:9611", "200:200:9608SIP", "300:300:9608SIP", "301:301:9608SIP" }, Stations());
			Assert.Contains(Directory.GetFiles(m_config, "Log Report_*.xlsx"), f => File.ReadAllText(f).Contains("3 station(s) written"));
		}

		// Modify: a station read from the config gets a new name and the model's fields.
		[Fact]
		public void ModifyChangesAStationName()
		{
			AACCDataSet data = new AACCDataSet();
			data.Read(m_config);
			data.LoadModel(m_config);
			// Row 0 is station 100; with the model set, CreatePvnTable writes the model's type
			// 9608SIP over 9611, and 101 stays as it was.
			DataRow smith = data.Station.Rows[0];
			smith["Name"] = "Smith, Johnny";
			smith["Model"] = "Agent";

			data.CreatePvnTable(m_config);

			Assert.Equal(new[] { "100:Smith, Johnny:9608SIP", "101:bad_name!:9611" }, Stations());
		}

		// Load: the marked agents go into the Users sheet with names split in the order the map dialog's buttons
		// choose (first-last by default) and counted login IDs; a DN already in the sheet is flagged.
		[Theory]
		[InlineData(false, "Smith\tJohn")]
		[InlineData(true, "John\tSmith")]
		public void LoadAppendsMarkedAgentsToTheSipWorkbook(bool lastFirst, string firstLast)
		{
			string workbook = Path.Combine(m_root, "sip.xls");
			// The existing agent's Personal DN is 101, so loading station 101 raises the duplicate
			// warning asserted below.
			File.WriteAllLines(workbook, new[] { "[Sheet] Users", "SIP Config Tool", "\t\tFirst\tLast\tCapability\tLogin\t\t\t\t\tPersonal DN", "\t\tAl\tOld\tA\t4000\t\t\t\t\t101" });
			AACCMTConfig config = AACCMTConfig.Instance;
			config.Task = AACCMTConfig.TASK.Load;
			config.SIPConfig = workbook;
			config.SIPDomain = "example.com";
			AACCDataSet data = new AACCDataSet();
			data.Read(m_config);
			foreach (DataRow row in data.Station.Rows)
				row["Model"] = "Load_Me";
			MapDialog map = new MapDialog(data);
			map.Show();
			// The radio button is set while the map dialog is shown; in the false case the default
			// first-last order applies.
			if (lastFirst)
				Field<RadioButton>(map, "m_LFradioButton").Checked = true;
			map.Dispose();
			// Login IDs count up from this value: 100 gets 5000 and 101 gets 5001.
			data.SIPloginID = "5000";

			CreateTable create = new CreateTable(m_config, data);
			Dialogs.Run(() => create.ShowDialog(), dialog =>
			{
				if (!Field<BackgroundWorker>(dialog, "mLoadThread").IsBusy && Field<Button>(dialog, "mButtonLog").Enabled)
					Later(dialog, () => dialog.Close());
			});

			string[] rows = File.ReadAllLines(workbook);
			Assert.Equal("\t\t" + firstLast + "\tA\t5000\tEnglish\t\t\t\t100\t\t100@example.com\tCall_Centre_Administrator\tMPC_Off \tAgent_Template\t\t\tDefault Supervisor(0)\t\t\t\tYes\t1", rows[4]);
			// "bad_name!" has no space or comma, so the first name is left empty and the whole
			// text goes to the last name, in either order.
			Assert.Equal("\t\t\tbad_name!\tA\t5001\tEnglish\t\t\t\t101\t\t101@example.com\tCall_Centre_Administrator\tMPC_Off \tAgent_Template\t\t\tDefault Supervisor(0)\t\t\t\tYes\t1", rows[5]);
			Assert.Contains("Warning: Possible duplicate agent station discovered:\n Station 101 added in row #5 also found in row #3", m_log);
		}

		[Fact]
		public void CheckLogsTheMarkedStationsWithABadAgentName()
		{
			AACCDataSet data = new AACCDataSet();
			data.Read(m_config);
			// Only 101 fails the check; "Smith, John" fits "Last, First".
			foreach (DataRow row in data.Station.Rows)
				row["Model"] = "Check_Me";

			data.Check(m_config);

			Assert.Equal(new[] { "Warning: Station 101 name 'bad_name!' is not a valid agent name (\"First Last\" or \"Last, First\")." }, m_log.Where(l => l.StartsWith("Warning")));
		}

		// The extension range rules, the domain check and a missing range file, as the options form tells them; a
		// range file given by its lines is written first, and its lines count as one list. A range stops at the limit.
		[Theory]
		[InlineData("100,100,abc,5-3", null, null, "Duplicate extension 100 ignored.\nNumeric value expected [abc]\nInvalid Range [5-3]\n")]
		[InlineData("1-1501", null, null, "Sorry, Maximum 1500 stations can be created, [1501] requested.\n")]
		[InlineData("1-100000", null, null, "Sorry, Maximum 1500 stations can be created, [1501] requested.\n")]
		[InlineData("", "none.txt", null, "The file none.txt does not exist.")]
		[InlineData("", "1-1000\n1000-1501", null, "Duplicate extension 1000 ignored.\nSorry, Maximum 1500 stations can be created, [1501] requested.\n")]
		[InlineData(null, null, "not a domain!", "Please verify the Domain URI.")]
		public void OptionsFormRefusesBadInput(string range, string file, string domain, string message)
		{
			OptionsForm options = new OptionsForm();
			options.Show();
			// A value with a newline is file content, which is written to range.txt and replaced
			// by that path; a value without one, such as none.txt, stays a missing file name.
			if (file != null && file.Contains("\n"))
			{
				File.WriteAllText(Path.Combine(m_root, "range.txt"), file);
				file = Path.Combine(m_root, "range.txt");
			}
			// A null domain selects the create-mode cases. Otherwise load mode gets a workbook
			// that exists, so only the domain check can refuse.
			if (domain == null)
			{
				Field<RadioButton>(options, "m_radioCreate").Checked = true;
				Field<TextBox>(options, "m_txtExtensionRange").Text = range;
				Field<TextBox>(options, "m_txtRangeFilename").Text = file;
			}
			else
			{
				string workbook = Path.Combine(m_root, "sip.xls");
				File.WriteAllText(workbook, "[Sheet] Users\n");
				Field<RadioButton>(options, "m_radioLoad").Checked = true;
				Field<TextBox>(options, "m_txtWorkBook").Text = workbook;
				Field<TextBox>(options, "m_txtDomain").Text = domain;
			}

			// Single requires exactly one message for each case, with all problems joined in it.
			string shown = Dialogs.Run(() => Call(options, "m_nextBtn_Click")).Single();
			options.Dispose();

			Assert.Contains(message, shown);
		}

		[Fact]
		public void MissingModelTableTakesItsErrorPath()
		{
			// Without the model table, LoadModel logs an error and leaves Model empty.
			File.Delete(Path.Combine(m_config, "model.tbl"));
			AACCDataSet data = new AACCDataSet();

			data.LoadModel(m_config);

			Assert.Equal(0, data.Model.Count);
			Assert.Contains("Error: Table model cannot be opened (either already opened or not there).", m_log);
		}

		private static NetTableRecord Record(params object[] fieldsAndValues)
		{
			NetTableRecord record = new NetTableRecord();
			// The arguments alternate between a field ID and its value.
			for (int i = 0; i < fieldsAndValues.Length; i += 2)
				record.Set((int)fieldsAndValues[i], (string)fieldsAndValues[i + 1]);
			return record;
		}

		private void Save(string form, params NetTableRecord[] records)
		{
			// Asserting the save makes a setup failure show up here rather than as a wrong
			// assertion later.
			Assert.True(BaseDevice.SaveForm(records.ToList(), Path.Combine(m_config, form + ".tbl")));
		}

		private IEnumerable<string> Stations()
		{
			// Stations are listed in file order as "extension:name:type".
			return BaseDevice.LoadForm(Path.Combine(m_config, "station.tbl")).Select(r => r.Get(EXTENSION_FID) + ":" + r.Get(NAME_FID) + ":" + r.Get(TYPE_FID));
		}

		// Runs after this tick of the dialog helper, so that the dialogs the action opens are answered too.
		private static void Later(Form dialog, Action action)
		{
			dialog.BeginInvoke(action);
		}
	}
}
