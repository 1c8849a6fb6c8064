using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Importer;
using Galdevia.ProVision.PvnConfigImporterUI;
using Galdevia.ProVision.PvnData;
using Galdevia.ProVision.PvnWebServiceParser;
using Galdevia.ProVision.ReportHub;
using Microsoft.Win32;
using MySqlConnector;
using Newtonsoft.Json.Linq;
using ProVision.Tests;
using Xunit;
using Form = System.Windows.Forms.Form;

namespace Ccp.Tests
{
	// The jobs of the Cloud Configuration Parser's form (behind the licence check), on a site JSON,
	// an SMGR CSV and a projects folder the test makes.
	public class ConfigImporterTests : IDisposable
	{
		private static readonly string[] SETTINGS = { "JSON_Location", "SMGR_Location", "EXIST_BUTTON_VALUE", "SKIP_BUTTON_VALUE", "EXIST_PROJ_INDEX" };
		private const string CSV = "smgr1,smgr2,seq-orig,seq-term,Lakeside,cm01,presence01,y,lakeside.example\n";
		// The first field of each table's rules (the 076 rule: field N has FID N << 16), and the IDs the code
		// names: a station's extension and name, an avm user's mailbox.
		private const int FIRST_FIELD = 1 << 16, EXTENSION = unchecked((int)0x8005FF00), NAME = unchecked((int)0x8003FF00), MAILBOX = 0x10FF01;
		private static readonly string[] PORTAL_TABLES = { "orgastruktur", "standort", "stammdaten", "berechtigungen", "vdn" };

		private readonly string m_root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly object m_projectsPath = BaseConfig.PVRegKey.GetValue("ProjectsPath");
		private readonly string m_json;
		private readonly string m_csv;
		private readonly string m_project;
		private PvnConfigImporterForm m_form;

		public ConfigImporterTests()
		{
			Directory.CreateDirectory(Path.Combine(m_root, "projects"));
			BaseConfig.PVRegKey.SetValue("ProjectsPath", Path.Combine(m_root, "projects"));
			m_project = Path.Combine(m_root, "projects", "Lakeside_Agency.prj");
			m_json = Path.Combine(m_root, "site.json");
			m_csv = Path.Combine(m_root, "smgr.csv");
			using (StreamReader reader = new StreamReader(typeof(ConfigImporterTests).Assembly.GetManifestResourceStream("site.json")))
			{
				File.WriteAllText(m_json, reader.ReadToEnd());
			}
			File.WriteAllText(m_csv, CSV);
			Setting("JSON_Location", m_json);
			Setting("SMGR_Location", m_csv);
			Setting("EXIST_BUTTON_VALUE", "false");
			Setting("SKIP_BUTTON_VALUE", "true");
		}

		public void Dispose()
		{
			if (m_form != null)
			{
				m_form.Close();
			}
			using (RegistryKey key = BaseConfig.PVRegKey.CreateSubKey("PVNConfigImporter"))
			{
				foreach (string name in SETTINGS)
				{
					key.DeleteValue(name, false);
				}
			}
			if (m_projectsPath == null)
			{
				BaseConfig.PVRegKey.DeleteValue("ProjectsPath", false);
			}
			else
			{
				BaseConfig.PVRegKey.SetValue("ProjectsPath", m_projectsPath);
			}
			Directory.Delete(m_root, true);
		}

		[Fact]
		public void SendCreatesProjectTablesAndKeepsJson()
		{
			MySQLConnect portal = Portal();
			foreach (string table in PORTAL_TABLES)
			{
				portal.SrubTable(table);
			}
			Assert.Empty(Dialogs.Run(() => { Open(); Send(); }));

			Assert.Contains("Success!", Field<TextBox>("m_textBoxOutput").Text);
			// The customer portal (MariaDB on this machine) gets the organization, location, stations and agents, and VDNs.
			Assert.Equal(new[] { "P100|Lakeside Agency|5551230000" }, PortalRows("orgastruktur"));
			Assert.Equal(new[] { "B7|Lakeside Agency|555|DC East" }, PortalRows("standort"));
			Assert.Equal(new[] { "jane.doe@lakeside.example|Jane|Doe|5551230001|J179_BA|P", "office@lakeside.example||Office VM|5551230009|J179|P",
				"|Jane|Doe|3001|J179CC|P", "|Rick|Roe|3002|J179CC|P" }, PortalRows("stammdaten"));
			Assert.Equal(new[] { "5551230100|1|1|Main VDN" }, PortalRows("vdn"));
			Assert.Equal(new[] { "5551230001", "5551230009", "5551230050" }, Records("Switch.swi", "station-detail").Select(r => r[EXTENSION]));
			Assert.True(File.Exists(Path.Combine(m_project, "Switch.swi", "Config.cfg", "model.tbl")));
			Assert.Equal(new[] { "5551230001@tenant.cloud.example", "5551230009@tenant.cloud.example" }, Records("Session Manager.smi", "sip user").Select(r => r[FIRST_FIELD]));
			// "Pri SMGR" (the 7th field) comes from the CSV.
			Assert.All(Records("Session Manager.smi", "sip user communication profile"), r => Assert.Equal("smgr1", r[7 << 16]));
			Assert.Equal(new[] { "5551230001", "5551230009" }, Records("Galdevia Messaging.ami", "avm user").Select(r => r[MAILBOX]));
			Assert.Equal("sup1", Records("Call Management System.sai", "cms users").Single()[FIRST_FIELD]);
			string json = File.ReadAllText(Directory.GetFiles(m_project, "Lakeside_Agency_*.txt").Single());
			Assert.Contains("\"agencyName\": \"Lakeside Agency\"", json);
			Assert.EndsWith(",\"SmgrUserCommProfile\":\"" + CSV.Trim() + "\"}", json);

			// A site without a contact centre is sent as one with empty lists, portal included.
			m_form.Close();
			Directory.Delete(m_project, true);
			foreach (string table in PORTAL_TABLES)
			{
				portal.SrubTable(table);
			}
			WithoutContactCentre();
			Assert.Empty(Dialogs.Run(() => { Open(); Send(); }));

			Assert.Contains("Success!", Field<TextBox>("m_textBoxOutput").Text);
			Assert.Equal(new[] { "jane.doe@lakeside.example|Jane|Doe|5551230001|J179_BA|P", "office@lakeside.example||Office VM|5551230009|J179|P" }, PortalRows("stammdaten"));
			Assert.Single(Directory.GetFiles(m_project, "Lakeside_Agency_*.txt"));
		}

		// A second Send into the project keeps (Skip) or overwrites (Replace) the records whose key
		// is there already; either way each key stays once.
		[Fact]
		public void SendIntoExistingProjectSkipsOrReplaces()
		{
			Dialogs.Run(() => { Open(); Send(); });
			m_form.Close();
			int[] counts = KeyedCounts();
			MarkGenerated("cms agent groups");
			MarkGenerated("cms agent group members");
			File.WriteAllText(m_json, File.ReadAllText(m_json).Replace("\"name\": \"Doe,Jane\", \"email\"", "\"name\": \"Doe,Janet\", \"email\""));

			foreach (bool skip in new[] { true, false })
			{
				Dialogs.Run(() =>
				{
					Open();
					Field<RadioButton>("m_radioBExistProj").Checked = true;
					TreeView tree = Field<TreeView>("mPVNProjectTree");
					tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Lakeside_Agency");
					Field<RadioButton>(skip ? "m_radioSkipped" : "m_radioReplace").Checked = true;
					Send();
				});
				m_form.Close();

				Dictionary<int, string>[] stations = Records("Switch.swi", "station-detail");
				Assert.Equal(3, stations.Length);
				Assert.Equal(skip ? "Doe,Jane" : "Doe,Janet", stations.Single(r => r[EXTENSION] == "5551230001")[NAME]);
				Assert.Equal(2, Records("Session Manager.smi", "sip user").Length);
				Assert.Equal(counts, KeyedCounts());
				Assert.All(new[] { "cms agent groups", "cms agent group members" }.SelectMany(t => Records("Call Management System.sai", t)),
					r => Assert.Equal(skip ? "y" : "n", r[1]));
			}
		}

		// The chain: Report Hub's Agent Skill Usage and VDN Usage by Vector read the agents, skills and VDNs Send
		// wrote into the CM config (the vectors are the CM's own, written here as Report Hub reads them).
		[Fact]
		public void ReportHubReadsWhatSendWrote()
		{
			File.WriteAllText(m_json, File.ReadAllText(m_json).Replace("\"destination\": \"1\"", "\"destination\": \"Vector Number\""));
			Dialogs.Run(() => { Open(); Send(); });
			string cm = Path.Combine(m_project, "Switch.swi", "Config.cfg");
			RecordTable vectors = new RecordTable(Path.Combine(cm, "vector.tbl"));
			Assert.True(vectors.Open());
			vectors.Append(new Dictionary<int, string> { { unchecked((int)0x8003FF01), "1" }, { 0x1FF01, "Main" } });
			vectors.Close();

			List<string[]> skills = Report(cm, "Agent Skill Usage by Skill Report")["Agent Skills"];
			Assert.Equal(new[] { "10 Sales 1 3001 Doe,Jane", "10 Sales 2 3002 Roe,Rick" }, skills.Skip(1).Select(r => string.Join(" ", r.Skip(2))));
			Assert.Equal(new[] { "1", "Main", "5551230100", "Main VDN" }, Report(cm, "VDN Usage by Vector Report")["VDN Usage by Vector"].Last());
		}

		[Fact]
		public void BrowseJsonShowsSiteSummary()
		{
			Setting("JSON_Location", "");
			Dialogs.Run(() =>
			{
				Open();
				Call("m_BrowseButton_Click");
			}, dialog => ChooseFile(dialog, m_json));

			Assert.Contains("Agency Name: Lakeside Agency\r\nData Center: DC East\r\nCM: cm01\r\nCMS: cms01", Field<TextBox>("m_textBoxOutput").Text);
			Assert.Equal(m_json, PVNConfigImporterBase.GetSubKeyValue("JSON_Location"));

			// A site without a contact centre: its CMS is empty.
			WithoutContactCentre();
			Dialogs.Run(() => Call("m_BrowseButton_Click"), dialog => ChooseFile(dialog, m_json));
			Assert.EndsWith("CM: cm01\r\nCMS: " + Environment.NewLine, Field<TextBox>("m_textBoxOutput").Text);
		}

		[Fact]
		public void CsvWithoutNineValuesIsRefused()
		{
			File.WriteAllText(m_csv, "smgr1,smgr2,seq-orig,seq-term,Lakeside,cm01,presence01,y\n");

			List<string> messages = Dialogs.Run(() => { Open(); Call("m_btnGo_Click"); });

			Assert.Equal(new[] { "CSV file should contain 9 values." }, messages);
			Assert.Equal("Send", Field<Button>("m_btnGo").Text);
			Assert.False(Directory.Exists(m_project));
		}

		// The hidden "Scrub the dB!" button empties the customer portal tables (MariaDB on this machine).
		[Fact]
		public void ScrubEmptiesCustomerPortalTables()
		{
			MySQLConnect portal = Portal();
			portal.Insert_Orgastruktur(new MySQLConnect.Orgastruktur("P100", "Lakeside Agency", "5551230000"));
			portal.Insert_Standort(new MySQLConnect.Standort("B7", "Lakeside Agency", "555", "DC East"));
			portal.Insert_Stammdaten(new MySQLConnect.Stammdaten("jane.doe@lakeside.example", "Jane", "Doe", "5551230001", "J179_BA", "P"));
			portal.Insert_Berechtigungen(new MySQLConnect.Berechtigungen("5551230001", "Test", "1", "1"));
			portal.Insert_Vdn(new MySQLConnect.Vdn("5551230100", "1", "1", "O'Brien's VDN"));

			Assert.Empty(Dialogs.Run(() =>
			{
				Open();
				Call("m_btnMIMETOTest_Click");
				WaitForWorker();
			}));

			Assert.Contains("MySQL database tables are now empty.", Field<TextBox>("m_textBoxOutput").Text);
			foreach (string table in PORTAL_TABLES)
			{
				Assert.Equal(0L, Sql(portal, "SELECT COUNT(*) FROM " + table));
			}
		}

		[Fact]
		public void HelpWithoutHelpFileSaysWhereItLooked()
		{
			string message = Dialogs.Run(() => { Open(); Call("DisplayHelp"); }).Single();

			Assert.Contains(new CCPConfig().HelpPath, message);
		}

		// A record names its fields by the titles of its rules file: an unknown title, a value
		// longer than its field and a missing rules file are refused.
		[Fact]
		public void SetRecordRefusesWhatTheRulesDoNotAllow()
		{
			PvnTable table = new PvnTable("vdn", Path.Combine(m_root, "cfg"));
			table.Open();
			try
			{
				Exception unknown = Assert.Throws<ArgumentException>(() => table.SetRecord(new Dictionary<string, string> { { "Extension", "5000" }, { "Colour", "red" } }, "vdn"));
				Assert.Contains("'Colour'", unknown.Message);
				Assert.Throws<ArgumentException>(() => table.SetRecord(new Dictionary<string, string> { { "Extension", "5000" }, { "Name", new string('x', 28) } }, "vdn"));
				Exception missing = Assert.Throws<FileNotFoundException>(() => table.SetRecord(new Dictionary<string, string> { { "Extension", "5000" } }, "no-such-rules"));
				Assert.Contains(Path.Combine(ImportRulesAdapter.Instance.DataDir, "no-such-rules.xml"), missing.Message);
			}
			finally
			{
				table.Close();
			}
			Assert.Empty(Records(Path.Combine(m_root, "cfg", "vdn.tbl")));
		}

		// The record counts of the avm user and cms agent group tables, which a second Send keeps as they are.
		private int[] KeyedCounts()
		{
			return new[] { "avm user address", "avm department", "avm user message options" }.Select(t => Records("Galdevia Messaging.ami", t).Length)
				.Concat(new[] { "cms agent groups", "cms agent group members" }.Select(t => Records("Call Management System.sai", t).Length)).ToArray();
		}

		// Sets the generated flag (FID 1) of every record of a CMS table: an edit made after the first Send.
		private void MarkGenerated(string table)
		{
			Dictionary<int, string>[] records = Records("Call Management System.sai", table);
			RecordTable file = new RecordTable(Path.Combine(m_project, "Call Management System.sai", "Config.cfg", table + ".tbl"));
			Assert.True(file.Open());
			file.RemoveAll();
			foreach (Dictionary<int, string> record in records)
			{
				record[1] = "y";
				file.Append(record);
			}
			file.Close();
		}

		// The site JSON without its contact centre: no "cms", "agentIds" or "VDNs" section.
		private void WithoutContactCentre()
		{
			JObject site = JObject.Parse(File.ReadAllText(m_json));
			site.Remove("cms");
			site.Remove("agentIds");
			site.Remove("VDNs");
			File.WriteAllText(m_json, site.ToString());
		}

		// Runs the report from Report Hub's main form on the config; the saved workbook's sheets.
		private static Dictionary<string, List<string[]>> Report(string config, string report)
		{
			ReportHubMainForm hub = new ReportHubMainForm();
			hub.Show();
			Dialogs.Field<ComboBox>(hub, "mComboBoxReport").SelectedItem = report;
			WindowHelper.SelectTreeNode(Dialogs.Field<TreeView>(hub, "m_treeViewConfigs"), "Lakeside_Agency", "Switch", "Config");
			Dialogs.Run(() => Dialogs.Field<Button>(hub, "mButtonOK").PerformClick());
			hub.Close();
			return Dialogs.Workbook(Directory.GetFiles(config, report + " *").Single());
		}

		private void Open()
		{
			m_form = new PvnConfigImporterForm();
			m_form.Show();
		}

		private void Send()
		{
			Call("m_btnGo_Click");
			WaitForWorker();
		}

		// The import runs in the form's background worker; its end turns the Send button into Close.
		private void WaitForWorker()
		{
			Button go = Field<Button>("m_btnGo");
			DateTime end = DateTime.Now.AddMinutes(1);
			while (go.Text != "Close" && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			Assert.Equal("Close", go.Text);
		}

		// Answers the file dialog as a user does: the file's name in the name box, then Open.
		private static void ChooseFile(Form dialog, string file)
		{
			List<Control> controls = new List<Control> { dialog };
			for (int i = 0; i < controls.Count; i++)
			{
				controls.AddRange(controls[i].Controls.Cast<Control>());
			}
			controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
			controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == "Open").PerformClick();
		}

		private Dictionary<int, string>[] Records(string device, string table)
		{
			return Records(Path.Combine(m_project, device, "Config.cfg", table + ".tbl"));
		}

		private static Dictionary<int, string>[] Records(string file)
		{
			List<Dictionary<int, string>> records = new List<Dictionary<int, string>>();
			RecordTable table = new RecordTable(file);
			Assert.True(table.Open());
			while (!table.Eof())
			{
				Dictionary<int, string> record = new Dictionary<int, string>();
				table.Read(record);
				records.Add(record);
			}
			table.Close();
			return records.ToArray();
		}

		// The customer portal database, its tables made by 028's schema file (shipped to out/).
		private static MySQLConnect Portal()
		{
			MySQLConnect portal = new MySQLConnect();
			Sql(portal, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "custportal.sql")));
			return portal;
		}

		// A portal table's rows, each its values joined by '|', in the order they were inserted.
		private static string[] PortalRows(string table)
		{
			List<string> rows = new List<string>();
			using (MySqlConnection connection = new MySqlConnection(new MySQLConnect().ConnectionString))
			{
				connection.Open();
				using (MySqlDataReader reader = new MySqlCommand("SELECT * FROM " + table, connection).ExecuteReader())
				{
					while (reader.Read())
					{
						rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(reader.GetString)));
					}
				}
			}
			return rows.ToArray();
		}

		private static object Sql(MySQLConnect portal, params string[] statements)
		{
			object result = null;
			using (MySqlConnection connection = new MySqlConnection(portal.ConnectionString))
			{
				connection.Open();
				foreach (string statement in statements)
				{
					result = new MySqlCommand(statement, connection).ExecuteScalar();
				}
			}
			return result;
		}

		private static void Setting(string name, string value)
		{
			PVNConfigImporterBase.SetSubKeyValue(name, value);
		}

		private T Field<T>(string name)
		{
			return (T)typeof(PvnConfigImporterForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_form);
		}

		private void Call(string handler)
		{
			MethodInfo method = typeof(PvnConfigImporterForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
			method.Invoke(m_form, method.GetParameters().Length == 0 ? null : new object[] { m_form, EventArgs.Empty });
		}
	}
}
