using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Galdevia.ProVision.ASM_RPV.Data;
using Galdevia.ProVision.ASM_RPV.UI;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;
using Microsoft.Win32;
using ProVision.Tests;
using static ProVision.Tests.Diagrams;
using static ProVision.Tests.Dialogs;
using Xunit;
using Form = System.Windows.Forms.Form;

namespace ASMRPV.Tests
{
	// The ASM Routing Policy Viewer's jobs behind the licence check, on a Session Manager config
	// written with the PVN stand-in.
	public class ASMRPVTests : IDisposable
	{
		private readonly string mRoot = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly string[] mSettings = { "AppDataPath", "ProjectsPath" };
		private readonly object[] mSaved;
		private readonly string mConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
		private readonly RPVTables mForms = new RPVTables();
		private readonly string mConfig;

		public ASMRPVTests()
		{
			mSaved = mSettings.Select(s => BaseConfig.PVRegKey.GetValue(s)).ToArray();
			Directory.CreateDirectory(mRoot);
			BaseConfig.PVRegKey.SetValue("AppDataPath", Path.Combine(mRoot, "AppData"));
			BaseConfig.PVRegKey.SetValue("ProjectsPath", Path.Combine(mRoot, "Projects"));
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(mRoot, "config"));
			RPVConfig.Instance.CustomerName = "ACME";
			mConfig = WriteConfig();
		}

		public void Dispose()
		{
			for (int i = 0; i < mSettings.Length; i++)
			{
				if (mSaved[i] == null)
					BaseConfig.PVRegKey.DeleteValue(mSettings[i], false);
				else
					BaseConfig.PVRegKey.SetValue(mSettings[i], mSaved[i]);
			}
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", mConfigHome);
			Registry.CurrentUser.DeleteSubKeyTree(BaseConfig.PV_REG_KEY + "\\" + RPVConfig.Instance.ToolName, false);
			Directory.Delete(mRoot, true);
		}

		// EV's launch line selects its config; OK with "Draw All with existing data" loads it, shows
		// the results (its tables' rows, the dial pattern to an unknown policy logged) and draws
		// every entity by location (one unticked before too) with the data saved before, the links and the routing policies
		// with their dial patterns.
		[Fact]
		public void EVLaunchSelectsConfigAndOKDrawsAllWithExistingData()
		{
			File.WriteAllLines(Path.Combine(mConfig, "SipEntityData.txt"), new[] { "System Manager", "smgr1,8.1,10.0.0.2,", "CM", "0,CM-Paris,8.1,Main," });
			var form = new MainForm(new[] { "-p", "Lab", "-s", "Edge", "-c", "Main", "-e", "y" }, 0);
			form.Show();
			Field<RadioButton>(form, "mRadioDrawAllSipEntities").Checked = true;
			Dictionary<string, int> shown = null;

			XElement drawing = Diagrams.Shown(() => Dialogs.Run(() => Call(form, "mOKButton_Click"), dialog =>
			{
				if (dialog is ConfigResultsForm && shown == null)
				{
					shown = GridRows(dialog);
					Field<Button>(dialog, "mOKButton").PerformClick();
				}
			}));
			form.Close();

			Assert.Equal("y", form.IfEV);
			Assert.Equal(mConfig, ((string)Call(form, "GetConfig")).Replace('\\', '/'));
			Assert.False(RPVConfig.Instance.DrawSelectedSipEntities);
			Assert.Equal(new Dictionary<string, int> { { "SIP Entities", 4 }, { "SIP Entity Links", 3 }, { "SIP Adaptation Conversion", 1 },
				{ "SIP Dial Pattern", 4 }, { "SIP Routing Policy", 3 }, { "CM Range", 1 }, { "Event Log & Analysis", 1 } }, shown);
			XElement page = drawing.Element("Pages").Elements("Page").Single();
			Assert.Equal("Routing Policies", (string)page.Attribute("Name"));
			Assert.Equal(new[] { "Berlin", "Paris", RPVTables.NO_LOCATION }, Texts(page, "Location"));
			Assert.Equal(new[] { "SM1\nSession Manager 10.0.0.5", "CM-Berlin\nCM 10.0.0.10", "CM-Paris\nCM 10.1.0.10\n8.1\nMain", "Trunk1\nSIP Trunk sip.carrier.example" },
				Texts(page, "SIP Entity"));
			Assert.Equal(new[] { "System Manager\nsmgr1\n8.1\n10.0.0.2" }, Texts(page, "System Manager"));
			Assert.Equal(new[] { "TCP 5060/5060: SM1 - CM-Paris", "TLS 5061/5061: SM1 - CM-Berlin", "UDP 5060/5060: SM1 - Trunk1" }, Links(page, "Entity Link").OrderBy(l => l));
			Assert.Equal(new[] { ": to-berlin - CM-Berlin", ": to-carrier - Trunk1", ": to-paris - CM-Paris" }, Links(page, "Policy Link").OrderBy(l => l));
			Assert.Equal(new[] { "to-berlin\n4 (4-4) from -ALL-", "to-paris\n5 (4-4) from Berlin", "to-carrier\n0 (1-36) from -ALL-" }, Texts(page, "Routing Policy"));
			Assert.Equal(new[] { "Routing Policy View - ACME" }, Texts(page, "Top Panel"));
		}

		// With "Draw All with additional data" the locations are chosen (Paris unticked), then the
		// data entered beside the CM range saved before; the chosen locations and the values land in
		// SelectedLocations.txt and SipEntityData.txt, and only the entities of those locations are
		// drawn, less the unticked.
		[Fact]
		public void AdditionalDataSavesChosenLocationsAndValuesAndDrawsOnlyThose()
		{
			File.WriteAllLines(Path.Combine(mConfig, "SipEntityData.txt"), new[] { "System Manager", ",,,", "CM", "Gateway", "MM", "Other", "Session Manager",
				"SIP Trunk", "Voice Portal", "CM Range", "CM-Berlin,+4930100,3000-3999,", ",,," });
			var form = new MainForm(new[] { "-p", "Lab", "-s", "Edge", "-c", "Main" }, 0);
			form.Show();
			Field<RadioButton>(form, "mRadioDrawSelectedSipEntities").Checked = true;
			Field<TextBox>(form, "mCustomerNameText").Text = "Globex";
			string[] offered = null;
			var answered = new HashSet<Form>();

			XElement drawing = Diagrams.Shown(() => Dialogs.Run(() => Call(form, "mOKButton_Click"), dialog =>
			{
				if (!answered.Add(dialog))
					return;
				if (dialog is ConfigResultsForm)
					Field<Button>(dialog, "mOKButton").PerformClick();
				else if (dialog is LocationSelectionForm)
				{
					DataGridView grid = Field<DataGridView>(dialog, "mGrid");
					offered = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value).ToArray();
					grid.ClearSelection();
					grid.Rows[1].Selected = true;
					Field<Button>(dialog, "mButtonDeselectHighlighted").PerformClick();
					dialog.BeginInvoke((Action)Field<Button>(dialog, "mOKButton").PerformClick);
				}
				else if (dialog is EnterAdditionalDataForm)
				{
					Field<TextBox>(dialog, "SystemManagerName").Text = "smgr1";
					DataGridView cm = Field<DataGridView>(dialog, "mGridCM");
					// Pasted from a spreadsheet: a CM release (a whole one gains ".0", as the release list has it),
					// the trunk unticked, a new range's number.
					Paste(cm, 0, 2, "6\r\n");
					Paste(Field<DataGridView>(dialog, "mGridSipTrunk"), 0, 0, "0\r\n");
					DataGridView range = Field<DataGridView>(dialog, "mGridCMRange");
					Paste(range, range.Rows.Add("CM-Berlin"), 1, "+4930123\t4000-4999\r\n");
					dialog.BeginInvoke((Action)Field<Button>(dialog, "mOKButton").PerformClick);
				}
			}));
			form.Close();

			Assert.True(RPVConfig.Instance.DrawSelectedSipEntities);
			Assert.Equal("Globex", RPVConfig.Instance.CustomerName);
			Assert.Equal(new[] { "Berlin", "Paris", RPVTables.NO_LOCATION }, offered);
			Assert.Equal(new[] { "Berlin", "Berlin", RPVTables.NO_LOCATION }, File.ReadAllLines(Path.Combine(mRoot, "Projects", "SelectedLocations.txt")));
			string[] data = File.ReadAllLines(Path.Combine(mConfig, "SipEntityData.txt"));
			Assert.Equal(new[] { "System Manager", "smgr1,,,", "CM", "1,CM-Berlin,6.0,,", "2,CM-Paris,,,", "Gateway", "MM", "Other", "Session Manager", "SM1,,",
				"SIP Trunk", "0,Trunk1,,", "Voice Portal", "CM Range", "CM-Berlin,+4930100,3000-3999,", "CM-Berlin,+4930123,4000-4999,", ",,," }, data);
			XElement page = drawing.Element("Pages").Elements("Page").Single();
			Assert.Equal(new[] { "Berlin" }, Texts(page, "Location"));
			Assert.Equal(new[] { "SM1\nSession Manager 10.0.0.5", "CM-Berlin\nCM 10.0.0.10\n6.0\n+4930100\n3000-3999\n+4930123\n4000-4999" }, Texts(page, "SIP Entity"));
			Assert.Equal(new[] { "System Manager\nsmgr1" }, Texts(page, "System Manager"));
			Assert.Equal(new[] { "TLS 5061/5061: SM1 - CM-Berlin" }, Links(page, "Entity Link"));
			Assert.Equal(new[] { "Routing Policy View - Globex" }, Texts(page, "Top Panel"));
		}

		// Leaving the additional data without saving asks for the locations again; cancelling them
		// draws nothing.
		[Fact]
		public void CancelledAdditionalDataAsksLocationsAgain()
		{
			RPVConfig.Instance.DrawSelectedSipEntities = true;
			var progress = new DrawingProgressForm(mConfig);
			var answered = new HashSet<Form>();

			XElement drawing = Diagrams.Shown(() => Dialogs.Run(() => progress.ShowDialog(), dialog =>
			{
				if (!answered.Add(dialog))
					return;
				if (dialog is ConfigResultsForm)
					Field<Button>(dialog, "mOKButton").PerformClick();
				else if (dialog is LocationSelectionForm)
					dialog.BeginInvoke((Action)Field<Button>(dialog, answered.OfType<LocationSelectionForm>().Count() == 1 ? "mOKButton" : "mCancelButton").PerformClick);
				else if (dialog is EnterAdditionalDataForm)
					dialog.BeginInvoke((Action)Field<Button>(dialog, "mCancelButton").PerformClick);
			}));

			Assert.Equal(2, answered.OfType<LocationSelectionForm>().Count());
			Assert.Null(drawing);
			Assert.False(File.Exists(Path.Combine(mConfig, "SipEntityData.txt")));
		}

		// View Report shows the saved report's tables; View Report File writes them to
		// Report_<time>.xls in the config, a sheet per tab with the table's rows.
		[Fact]
		public void ViewReportShowsTablesAndReportFileHasSheetPerTable()
		{
			var loaded = new RPVDataset();
			loaded.Load(mConfig);
			loaded.Save();
			var form = new MainForm(new[] { "-p", "Lab", "-s", "Edge", "-c", "Main" }, 0);
			Dictionary<string, int> shown = null;

			Dialogs.Run(() => Call(form, "mViewReportButton_Click"), dialog =>
			{
				if (dialog is ConfigResultsForm && shown == null)
				{
					shown = GridRows(dialog);
					dialog.BeginInvoke((Action)(() => { Call(dialog, "mViewReportFileButton_Click"); dialog.Close(); }));
				}
			});

			Assert.Equal(4, shown["SIP Entities"]);
			string report = Directory.GetFiles(mConfig, "Report_*.xls").Single();
			var sheets = new Dictionary<string, List<string>>();
			foreach (string line in File.ReadAllLines(report))
			{
				if (line.StartsWith("[Sheet] "))
					sheets[line.Substring(8)] = new List<string>();
				else
					sheets.Last().Value.Add(line);
			}
			Assert.Equal(new[] { "SIP Entities", "SIP Entity Links", "SIP Adaptation Conversion", "SIP Dial Pattern", "SIP Routing Policy", "CM Range", "Event Log & Analysis" }, sheets.Keys);
			Assert.Equal("Sip_Entity_Name\tFQDN_or_IP_Address\tType\tAdaptation\tLocation", sheets["SIP Entities"][3]);
			Assert.Equal("Trunk1\tsip.carrier.example\tSIP Trunk", sheets["SIP Entities"][7]);
			Assert.Equal(new[] { "L1\tSM1\tTLS\t5061\tCM-Berlin\t5061", "L2\tSM1\tTCP\t5060\tCM-Paris\t5060", "L3\tSM1\tUDP\t5060\tTrunk1\t5060" }, sheets["SIP Entity Links"].Skip(4));
			Assert.Equal("CM-Berlin\t+4930123\t4000-4999", sheets["CM Range"][4]);
			Assert.Contains(sheets["Event Log & Analysis"], l => l.StartsWith("Warning\tDial pattern 7 names the routing policy nowhere"));
		}

		// Help of the additional data says where it looked for the help file, which is not in the tree.
		[Fact]
		public void AdditionalDataHelpSaysWhereItLooked()
		{
			var dialog = new EnterAdditionalDataForm(new RPVTables().SipEntity, new string[0], mConfig);

			string message = Dialogs.Run(() => Call(dialog, "DisplayHelp")).Single();

			Assert.Contains(RPVConfig.Instance.HelpPath, message);
		}

		// Values saved when CM-Paris was the only CM go back to CM-Paris, not to the row now first.
		[Fact]
		public void AdditionalDataLoadsSavedValuesByName()
		{
			File.WriteAllLines(Path.Combine(mConfig, "SipEntityData.txt"), new[] { "System Manager", ",,,", "CM", "1,CM-Paris,8.1,Main," });
			var tables = new RPVTables();
			tables.Load(mConfig);

			var dialog = new EnterAdditionalDataForm(tables.SipEntity, new[] { "Berlin", "Paris" }, mConfig);

			Assert.Equal(new[] { "CM-Berlin,,", "CM-Paris,8.1,Main" }, Field<DataGridView>(dialog, "mGridCM").Rows.Cast<DataGridViewRow>()
				.Select(r => r.Cells[1].Value + "," + r.Cells[2].Value + "," + r.Cells[3].Value));
		}

		// The config Lab.prj/Edge.smi/Main.cfg: SIP entities SM1 and CM-Berlin in Berlin, CM-Paris in
		// Paris, Trunk1 without a location, SM1 linked to each; a routing policy to each of
		// the others with its dial pattern, and a dial pattern to a policy the config lacks.
		private string WriteConfig()
		{
			string config = Path.Combine(mRoot, "Projects", "Lab.prj", "Edge.smi", "Main.cfg");
			Directory.CreateDirectory(config);
			var e = mForms.SipEntity;
			WriteForm(config, e, Fields(e, "Sip_Entity_Name", "SM1", "FQDN_or_IP_Address", "10.0.0.5", "Type", "Session Manager", "Location", "Berlin"),
				Fields(e, "Sip_Entity_Name", "CM-Berlin", "FQDN_or_IP_Address", "10.0.0.10", "Type", "CM", "Adaptation", "digits", "Location", "Berlin"),
				Fields(e, "Sip_Entity_Name", "CM-Paris", "FQDN_or_IP_Address", "10.1.0.10", "Type", "CM", "Location", "Paris"),
				Fields(e, "Sip_Entity_Name", "Trunk1", "FQDN_or_IP_Address", "sip.carrier.example", "Type", "SIP Trunk"));
			var l = mForms.SipEntityLink;
			WriteForm(config, l, Link(l, "L1", "CM-Berlin", "TLS", "5061"), Link(l, "L2", "CM-Paris", "TCP", "5060"), Link(l, "L3", "Trunk1", "UDP", "5060"));
			var a = mForms.SipAdapConversion;
			WriteForm(config, a, Fields(a, "Adaptation_Name", "digits", "Direction", "ingress", "Matching_Pattern", "9", "Min", "4", "Max", "4", "Delete_Digits", "1"));
			var d = mForms.SipDialPattern;
			WriteForm(config, d, Fields(d, "Pattern", "4", "Min", "4", "Max", "4", "Originating_Location", "-ALL-", "Routing_Policy_Name", "to-berlin"),
				Fields(d, "Pattern", "5", "Min", "4", "Max", "4", "Originating_Location", "Berlin", "Routing_Policy_Name", "to-paris"),
				Fields(d, "Pattern", "0", "Min", "1", "Max", "36", "Originating_Location", "-ALL-", "Routing_Policy_Name", "to-carrier"),
				Fields(d, "Pattern", "7", "Min", "4", "Max", "4", "Originating_Location", "-ALL-", "Routing_Policy_Name", "nowhere"));
			var p = mForms.SipRoutingPolicy;
			WriteForm(config, p, Fields(p, "Routing_Policy_Name", "to-berlin", "Sip_Entity_as_Destination", "CM-Berlin"),
				Fields(p, "Routing_Policy_Name", "to-paris", "Sip_Entity_as_Destination", "CM-Paris"),
				Fields(p, "Routing_Policy_Name", "to-carrier", "Sip_Entity_as_Destination", "Trunk1"));
			var r = mForms.CMRange;
			WriteForm(config, r, Fields(r, "Name", "CM-Berlin", "Full_Number", "+4930123", "Range", "4000-4999"));
			return config;
		}

		// Ctrl+V in a grid of the additional data, with text on the clipboard, at the given cell.
		private static void Paste(DataGridView grid, int row, int column, string text)
		{
			grid.CurrentCell = grid.Rows[row].Cells[column];
			Clipboard.SetText(text);
			((EnterAdditionalDataForm)grid.FindForm()).pasteFromExcelToDataGridView(grid, new KeyEventArgs(Keys.Control | Keys.V), grid);
		}

		private static object[] Link(DataTable table, string name, string far, string protocol, string port)
		{
			return Fields(table, "Name", name, "Sip_Entity_1", "SM1", "Protocol", protocol, "Port_1", port, "Sip_Entity_2", far, "Port_2", port);
		}

		// The rows each tab of the results form shows, by the tab's title.
		private static Dictionary<string, int> GridRows(Form dialog)
		{
			var rows = new Dictionary<string, int>();
			foreach (TabPage tab in Field<TabControl>(dialog, "mTabControl").TabPages)
			{
				DataGrid grid = tab.Controls.OfType<DataGrid>().Single();
				rows[tab.Text] = grid.BindingContext[grid.DataSource, grid.DataMember].Count;
			}
			return rows;
		}

		// Each connector's text and the first lines of the shapes its ends are glued to.
		private static string[] Links(XElement page, string master)
		{
			var shapes = page.Element("Shapes").Elements("Shape").ToDictionary(s => (string)s.Attribute("ID"), s => ((string)s.Element("Text") ?? "").Split('\n')[0]);
			return Shapes(page, master).Select(c => (string)c.Element("Text") + ": " + string.Join(" - ", page.Element("Connects").Elements("Connect")
				.Where(x => (string)x.Attribute("FromSheet") == (string)c.Attribute("ID")).Select(x => shapes[(string)x.Attribute("ToSheet")]))).ToArray();
		}
	}
}
