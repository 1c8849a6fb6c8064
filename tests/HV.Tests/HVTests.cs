using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.HV.Data;
using Galdevia.ProVision.HV.UI;
using Microsoft.Win32;
using ProVision.Tests;
using static ProVision.Tests.Diagrams;
using static ProVision.Tests.Dialogs;
using Xunit;
using Form = System.Windows.Forms.Form;

namespace HV.Tests
{
	// The Hardware Viewer's jobs behind the licence check, on configs written with the PVN stand-in.
	public class HVTests : IDisposable
	{
		private const string URL_SETTING = "CompatibilityDataURL";
		private readonly string mRoot = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly string[] mSettings = { "AppDataPath", "ProjectsPath", URL_SETTING };
		private readonly object[] mSaved;
		private readonly string mConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
		private readonly CMTables mForms = new CMTables();

		// The compatibility server's data for release 8.1: the latest firmware of the TN2312 board
		// (60), the TN799 board (40), the MM711 media module (93) and the G450 gateway (41.3.4).
		private const string SERVER_DATA = @"<CompatibilityData xmlns='urn:compatibility'>
<program_releases><PROGRAMID>7</PROGRAMID><programrelease>8.1</programrelease></program_releases>
<PrimaryComponent><PrimaryComponentID>1</PrimaryComponentID><Name>Circuit Packs</Name></PrimaryComponent>
<PrimaryComponent><PrimaryComponentID>2</PrimaryComponentID><Name>Media Gateways</Name></PrimaryComponent>
<SubComponent><SubComponentID>10</SubComponentID><ReleaseID>7</ReleaseID><PrimaryComponentID>1</PrimaryComponentID><Name>Boards</Name></SubComponent>
<SubComponent><SubComponentID>20</SubComponentID><ReleaseID>7</ReleaseID><PrimaryComponentID>2</PrimaryComponentID><Name>Gateways</Name></SubComponent>
<CMPrimaryComponentsInfo>
<DataRowTable><DataRowID>1</DataRowID><SubComponentID>10</SubComponentID><DataRow>TN 2312$60</DataRow><OverriddenByUser>false</OverriddenByUser></DataRowTable>
<DataRowTable><DataRowID>2</DataRowID><SubComponentID>10</SubComponentID><DataRow>TN 799$40</DataRow><OverriddenByUser>false</OverriddenByUser></DataRowTable>
<DataRowTable><DataRowID>3</DataRowID><SubComponentID>10</SubComponentID><DataRow>MM 711$93</DataRow><OverriddenByUser>false</OverriddenByUser></DataRowTable>
<DataRowTable><DataRowID>4</DataRowID><SubComponentID>20</SubComponentID><DataRow>G450$latest 41.3.4</DataRow><OverriddenByUser>false</OverriddenByUser></DataRowTable>
</CMPrimaryComponentsInfo>
</CompatibilityData>";

		public HVTests()
		{
			mSaved = mSettings.Select(s => BaseConfig.PVRegKey.GetValue(s)).ToArray();
			Directory.CreateDirectory(mRoot);
			BaseConfig.PVRegKey.SetValue("AppDataPath", Path.Combine(mRoot, "AppData"));
			BaseConfig.PVRegKey.SetValue("ProjectsPath", Path.Combine(mRoot, "Projects"));
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(mRoot, "config"));
			HVConfig.Instance.CustomerName = "ACME";
			HVConfig.Instance.DrawAllLocations = true;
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
			Registry.CurrentUser.DeleteSubKeyTree(BaseConfig.PV_REG_KEY + "\\" + HVConfig.Instance.ToolName, false);
			Directory.Delete(mRoot, true);
		}

		// EV's launch line selects its config in the main form; OK draws every location: the
		// enterprise view (a box per location with its racked cabinets and gateways), then a page
		// per location that has hardware, with the cabinet's carrier and packs, the gateways with
		// their media modules and the port rows. Rome has none and is logged.
		[Fact]
		public void EVLaunchSelectsConfigAndOKDrawsAllLocations()
		{
			string config = WriteConfig("n");
			var form = new HVMainForm(new[] { "-p", "Lab", "-s", "Sw1", "-c", "Cfg1", "-e", "y" }, 0);
			form.Show();

			XElement drawing = Diagrams.Shown(() => Dialogs.Run(() => Call(form, "mOKButton_Click"), AnswerResults));
			form.Close();

			Assert.Equal("y", form.IfEV);
			Assert.Equal(config, ((string)Call(form, "GetConfig")).Replace('\\', '/'));
			var pages = drawing.Element("Pages").Elements("Page").ToList();
			Assert.Equal(new[] { "Enterprise View", "Location 1", "Location 2" }, pages.Select(p => (string)p.Attribute("Name")));
			Assert.Equal(new[] { "Location: Berlin", "Location: Paris" }, Texts(pages[0], "Location_Label_Small"));
			Assert.Equal(new[] { "G650" }, Texts(pages[0], "Cabinet_Label_Small"));
			Assert.Equal(new[] { "(G430)", "(G450)" }, Texts(pages[0], "Media_Gateway_Label_Small").OrderBy(t => t));
			Assert.Equal(new[] { "S8500-BLADE Duplex" }, Texts(pages[0], "Server Label_Small"));
			Assert.Equal(new[] { "Cabinet 1", "Cabinet 1" }, Texts(pages[1], "Cabinet_Label"));
			XElement carrier = Shapes(pages[1], "port").Single();
			Assert.Equal(new[] { "TN2312BP", "TN799DP", "" }, carrier.Element("Shapes").Elements("Shape").Take(3).Select(s => (string)s.Element("Text") ?? ""));
			Assert.Equal(new[] { "Media Gateway 5 (g450)", "Media Gateway 6 (g430)", "Media Gateway 5 (g450)", "Media Gateway 6 (g430)" }, Texts(pages[2], "Media_Gateway_Label"));
			Assert.Equal("MM711", (string)Shapes(pages[2], "g450").Single().Element("Shapes").Elements("Shape").First().Element("Text"));
			Assert.Equal(new[] { "005V1", "005V2" }, Shapes(pages[2], "PN_Row").Select(r => (string)r.Element("Shapes").Elements("Shape").First().Element("Text")));
			Assert.Empty(Shapes(pages[2], "Rack_S8500 (F)"));
			Assert.Equal(2, Shapes(pages[1], "Rack_S8500 (F)").Count());
			var report = new HVDiagramDataset();
			report.LoadFromReport();
			Assert.Contains(report.EventLog, e => e.Severity == "Warning" && e.Message == "There is no data for location 3 (Rome)");
		}

		// With "Draw Selected Locations Only" (saved with the customer name) the locations are
		// chosen first, and only those are drawn.
		[Fact]
		public void SelectedLocationsDrawOnlyThose()
		{
			string config = WriteConfig("n");
			var form = new HVMainForm(new[] { "-p", "Lab", "-s", "Sw1", "-c", "Cfg1" }, 0);
			form.Show();
			Field<RadioButton>(form, "mRadioDrawSelectedLocations").Checked = true;
			Field<TextBox>(form, "mCustomerNameText").Text = "Globex";

			XElement drawing = Diagrams.Shown(() => Dialogs.Run(() => Call(form, "mOKButton_Click"), dialog =>
			{
				AnswerResults(dialog);
				if (dialog is LocationSelectionForm)
				{
					DataGridView grid = Field<DataGridView>(dialog, "mDataGridViewLocations");
					grid.ClearSelection();
					grid.Rows[0].Selected = true;
					Field<Button>(dialog, "mButtonDeSelHighlighted").PerformClick();
					Field<Button>(dialog, "mButtonOK").PerformClick();
				}
			}));
			form.Close();

			Assert.False(HVConfig.Instance.DrawAllLocations);
			Assert.Equal("Globex", HVConfig.Instance.CustomerName);
			var pages = drawing.Element("Pages").Elements("Page").ToList();
			Assert.Equal(new[] { "Enterprise View", "Location 2" }, pages.Select(p => (string)p.Attribute("Name")));
			Assert.Equal(new[] { "Location: Paris" }, Texts(pages[0], "Location_Label_Small"));
			Assert.Equal("Globex", Text(pages[1], "Top Panel").Replace("Hardware View - ", ""));
		}

		// A multi-location config asks for the main site, whose location draws the server.
		[Fact]
		public void MultiLocationConfigAsksForMainSite()
		{
			string config = WriteConfig("y");
			var progress = new HVDrawingProgressForm(config);
			string[] sites = null;

			XElement drawing = Diagrams.Shown(() => Dialogs.Run(() => progress.ShowDialog(), dialog =>
			{
				AnswerResults(dialog);
				if (dialog is MediaServerSelect)
				{
					ComboBox box = Field<ComboBox>(dialog, "locationSelectionBox");
					sites = box.Items.Cast<string>().ToArray();
					box.SelectedItem = "2 : Paris";
					Field<Button>(dialog, "Ok_serverselect").PerformClick();
				}
			}));

			Assert.Equal(new[] { "", "1 : Berlin", "2 : Paris", "3 : Rome" }, sites);
			var pages = drawing.Element("Pages").Elements("Page").ToList();
			Assert.Empty(Shapes(pages[1], "Rack_S8500 (F)"));
			Assert.Equal(2, Shapes(pages[2], "Rack_S8500 (F)").Count());
			Assert.Single(Shapes(pages[0], "Site_Label_Main_Small"));
		}

		// An empty Locations table is told, and the drawing is cancelled before any page.
		[Fact]
		public void EmptyLocationsCancelsWithMessage()
		{
			string config = Config();
			var dataset = new HVDiagramDataset();
			dataset.Load(config);
			var drawer = new HVDiagramDrawer(new Container());

			XElement drawing = null;
			List<string> messages = Dialogs.Run(() => drawing = Diagrams.Shown(() => drawer.Draw(dataset)));

			Assert.Equal(new[] { "There is no Locations table or it is empty" }, messages);
			Assert.True(drawer.Cancelled);
			Assert.Null(drawing);
		}

		// View Report reloads the saved report into the report form's tables.
		[Fact]
		public void ViewReportReloadsSavedReport()
		{
			string config = WriteConfig("n");
			var loaded = new HVDiagramDataset();
			loaded.Load(config);
			loaded.Save();
			var form = new HVMainForm(null, 0);
			HVDataSet shown = null;

			Dialogs.Run(() => Call(form, "mViewReportButton_Click"), dialog =>
			{
				if (dialog is HVReportForm)
				{
					shown = (HVDataSet)Field<DataSet>(dialog, "mDataSet");
					dialog.Close();
				}
			});

			Assert.Equal(new[] { "01A04 DS1 INTERFACE" }, Rows(shown.Packs));
			Assert.Equal(new[] { "01A0201 CONTROL-LAN" }, Rows(shown.MarkedPorts));
			Assert.Equal(new[] { "01A03" }, Rows(shown.VacantSlots));
			Assert.Equal(new[] { "005V2 DS1 MM MM710  HW05 FW017" }, Rows(shown.ListConfigurationDs1));
			Assert.Equal(new[] { "01A02 CLAN-BD n  MINOR  y n 05/01/10:31 00/00/00:00" }, Rows(shown.Alarms));
			Assert.Equal(new[] { "005V1 MG-ANA  1 0 05/01/10:00 05/01/11:00 3 0 0 a n" }, Rows(shown.Errors));
			Assert.Equal(new[] { "System Stations 120 2880 3000 4", "Hardware Media Gateways 2 248 250 0" }, Rows(shown.RTU));
			Assert.Equal(new[] { "01A02 CONTROL-LAN DP TN799 HW01 FW040 1/2 02", "005V1 ANA MM  MM711 HW31 FW093 2/4 03 04" }, Rows(shown.VacantPorts));
			Assert.Equal(new[] { "Warning      There is no compatibility data. Download it from the Compatibility Data tab of the report." }, Rows(shown.CompatibilityData));
		}

		// With compatibility data, a board below the firmware the data names for the config's
		// release gives an Error row, a board or gateway the data lacks a Warning; those up to
		// date give none.
		[Fact]
		public void BoardBelowFirmwareGivesErrorRow()
		{
			string config = WriteConfig("n");
			File.WriteAllText(CompatibilityFile, SERVER_DATA);
			var dataset = new HVDiagramDataset();

			dataset.Load(config);

			Assert.True(dataset.HVDataSet.CompDataAvailable);
			Assert.Equal(new[] { "Error 1 IP SERVER INTFC 01A01 TN2312BP HW07 FW050 Latest FW version is 60",
				"Warning 2 DS1 MM 005V2 MM710 HW05 FW017 No upgrades available for MM710", "Warning 2 Media Gateway 6 g430 41.3.4 Data not found for : g430" },
				Rows(dataset.HVDataSet.CompatibilityData));
			Assert.Contains(dataset.EventLog, e => e.Severity == "Warning" && e.Message.StartsWith("3 component(s) failed"));
		}

		// A gateway firmware with a part of two digits is compared too: 41.13.4 is later than 41.3.4.
		[Fact]
		public void GatewayBelowTwoDigitFirmwareGivesErrorRow()
		{
			string config = WriteConfig("n");
			File.WriteAllText(CompatibilityFile, SERVER_DATA.Replace("latest 41.3.4", "latest 41.13.4"));
			var dataset = new HVDiagramDataset();

			dataset.Load(config);

			Assert.Contains("Error 2 Media Gateway 5 g450 41.3.4 Most Recent Version 41.13.4", Rows(dataset.HVDataSet.CompatibilityData));
		}

		// Download from the report: Merge keeps the rows the user overrode and takes the rest from
		// the server; Overwrite replaces the file with the server's data.
		[Fact]
		public void DownloadMergesOrOverwritesCompatibilityData()
		{
			File.WriteAllText(CompatibilityFile, SERVER_DATA.Replace("TN 2312$60</DataRow><OverriddenByUser>false", "TN 2312$50</DataRow><OverriddenByUser>true")
				.Replace("TN 799$40", "TN 799$30"));
			string served = SERVER_DATA.Replace("TN 799$40", "TN 799$41");
			var report = new HVReportForm(new HVDiagramDataset());

			List<string> merged = Serve(served, () => Download(report, "mergeRB"));
			string[] afterMerge = DataRows();
			List<string> overwritten = Serve(served, () => Download(report, "overwriteRB"));

			Assert.Equal("Download Complete.\nPlease relaunch the tool to view latest data.", merged.Last());
			Assert.Equal(new[] { "TN 2312$50", "TN 799$41", "MM 711$93", "G450$latest 41.3.4" }, afterMerge);
			Assert.Equal(new[] { "TN 2312$60", "TN 799$41", "MM 711$93", "G450$latest 41.3.4" }, DataRows());
			Assert.Equal(new[] { "Download Complete.\nPlease relaunch the tool to view latest data." }, overwritten);
		}

		// With the compatibility server out of reach the download says so, and the data stays.
		[Fact]
		public void DownloadWithoutServerKeepsData()
		{
			File.WriteAllText(CompatibilityFile, SERVER_DATA);
			BaseConfig.PVRegKey.SetValue(URL_SETTING, string.Format("http://127.0.0.1:{0}/CompatibilityData.xml", FreePort()));

			List<string> messages = Download(new HVReportForm(new HVDiagramDataset()), "overwriteRB");

			Assert.Equal(new[] { "Some error occured while downloading the data. \nPlease try after some time." }, messages);
			Assert.Equal(SERVER_DATA, File.ReadAllText(CompatibilityFile));
		}

		// The compatibility report writes the table into a sheet of the template, Severity first.
		[Fact]
		public void CompatibilityReportWritesSheet()
		{
			string config = WriteConfig("n");
			File.WriteAllText(CompatibilityFile, SERVER_DATA.Replace("TN 799$40", "TN 799$45"));
			var dataset = new HVDiagramDataset();
			dataset.Load(config);
			var report = new HVReportForm(dataset);
			string workbook = Path.Combine(Path.GetTempPath(), "PVN", "PEV", "CompatibilityData.xls");
			File.Delete(workbook);

			Dialogs.Run(() => Call(report, "mViewCompReport_Click"));

			string[] lines = File.ReadAllLines(workbook);
			Assert.Equal("[Sheet] CompatibilityData", lines[0]);
			Assert.Equal("Severity\tLocation\tComponent\tPort\tCode\tCurrVersion\tMessage", lines[2]);
			Assert.Equal(new[] { "Error\t1\tIP SERVER INTFC\t01A01\tTN2312BP\tHW07 FW050\tLatest FW version is 60",
				"Error\t1\tCONTROL-LAN\t01A02\tTN799DP\tHW01 FW040\tLatest FW version is 45",
				"Warning\t2\tDS1 MM\t005V2\tMM710\tHW05 FW017\tNo upgrades available for MM710",
				"Warning\t2\tMedia Gateway\t6\tg430\t41.3.4\tData not found for : g430" }, lines.Skip(3));
		}

		// Help says where it looked for the help file, which is not in the tree.
		[Fact]
		public void HelpWithoutHelpFileSaysWhereItLooked()
		{
			var form = new HVMainForm(null, 0);

			string message = Dialogs.Run(() => Call(form, "DisplayHelp")).Single();

			Assert.Contains(HVConfig.Instance.HelpPath, message);
		}

		private static string CompatibilityFile
		{
			get { return Path.Combine(HVCompatibilityData.CompatibilityFilePath, "HVCompatibilityData.xml"); }
		}

		private static string[] DataRows()
		{
			return XDocument.Load(CompatibilityFile).Descendants().Where(e => e.Name.LocalName == "DataRow").Select(e => e.Value).ToArray();
		}

		// Chooses the option in the download options and downloads; gives the messages shown.
		private static List<string> Download(HVReportForm report, string option)
		{
			bool answered = false;
			// Answered once, and clicked after the answer returns: the download shows its messages
			// while the options are still open.
			return Dialogs.Run(() => Call(report, "mDownloadCompButton_Click"), dialog =>
			{
				if (dialog is HVCompDownloadOptions && !answered)
				{
					answered = true;
					Field<RadioButton>(dialog, option).Checked = true;
					dialog.BeginInvoke((Action)Field<Button>(dialog, "mDownloadButton").PerformClick);
				}
			});
		}

		// Runs job with the compatibility server (a local HttpListener, which the URL setting
		// points at) serving data.
		private List<string> Serve(string data, Func<List<string>> job)
		{
			string url = string.Format("http://127.0.0.1:{0}/", FreePort());
			BaseConfig.PVRegKey.SetValue(URL_SETTING, url + "CompatibilityData.xml");
			var listener = new HttpListener();
			listener.Prefixes.Add(url);
			listener.Start();
			var server = new Thread(() =>
			{
				HttpListenerContext context = listener.GetContext();
				byte[] body = Encoding.UTF8.GetBytes(data);
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			});
			server.Start();
			try
			{
				return job();
			}
			finally
			{
				server.Join(5000);
				listener.Close();
			}
		}

		private static int FreePort()
		{
			var free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			return port;
		}

		// The config Lab.prj/Sw1.swi/Cfg1.cfg of a Communication Manager 8.1 switch, with no forms.
		private string Config()
		{
			string config = Path.Combine(mRoot, "Projects", "Lab.prj", "Sw1.swi", "Cfg1.cfg");
			Directory.CreateDirectory(config);
			File.WriteAllText(Path.Combine(mRoot, "Projects", "Lab.prj", "Sw1.swi", "Sw1.swi.hid"), "Type=Communication Manager 8.1\n");
			return config;
		}

		// Platform 16 (S8500 blade servers); locations Berlin, Paris and Rome (no hardware). Berlin
		// has cabinet 1, a G650 stack of one port carrier (PN01) holding a TN2312 (slot 1) and a
		// TN799 (slot 2), slot 3 vacant; the TN464 in 01A04 is administered without a board. Paris
		// has gateways 5 (G450, an MM711 and an MM710) and 6 (G430).
		private string WriteConfig(string multiLocation)
		{
			string config = Config();
			var l = mForms.Locations;
			WriteForm(config, l, Fields(l, "Number", "1", "Name", "Berlin"), Fields(l, "Number", "2", "Name", "Paris"), Fields(l, "Number", "3", "Name", "Rome"));
			var o = mForms.SystemParametersCustomerOptions;
			WriteForm(config, o, new object[] { Fid(o, "Platform"), "16", Fid(o, "MultiLocation"), multiLocation, Fid(o, "Location"), "1" });
			var c = mForms.Cabinet;
			WriteForm(config, c, Fields(c, "Number", "1", "Layout", "G650-rack-mount-stack", "Type", "expansion-portnetwork", "Location", "1", "CarrierA_PN", "PN01",
				"CarrierA_Type", "port", "CarrierB_Type", "not-used", "CarrierC_Type", "not-used", "CarrierD_Type", "not-used", "CarrierE_Type", "not-used"));
			var slot = mForms.CircuitPacksSlot;
			WriteForm(config, mForms.CircuitPacks, new object[] { Fid(mForms.CircuitPacks, "CabinetNumber"), "1", Fid(mForms.CircuitPacksCarrier, "Carrier"), "A",
				Fid(slot, "SlotNumber"), "1", Fid(slot, "Code"), "TN2312", Fid(slot, "Suffix"), "BP",
				Fid(slot, "SlotNumber", 1), "2", Fid(slot, "Code", 1), "TN799", Fid(slot, "Suffix", 1), "DP", Fid(slot, "SlotNumber", 2), "3" });
			var g = mForms.MediaGateway;
			WriteForm(config, g, Fields(g, "Number", "5", "Type", "g450", "Location", "2", "Slot_V1_Module", "MM711", "Slot_V2_Module", "MM710", "FWVersion", "41.3.4"),
				Fields(g, "Number", "6", "Type", "g430", "Location", "2", "FWVersion", "41.3.4"));
			var b = mForms.ListConfigurationAll;
			WriteForm(config, b, Fields(b, "BoardNumber", "01A01", "BoardType", "IP SERVER INTFC", "Code", "TN2312", "Suffix", "BP", "Vintage", "HW07 FW050", "Location", "1"),
				Fields(b, "BoardNumber", "01A02", "BoardType", "CONTROL-LAN", "Code", "TN799", "Suffix", "DP", "Vintage", "HW01 FW040", "Location", "1", "Port1", "01", "Port2", "u"),
				Fields(b, "BoardNumber", "01A04", "BoardType", "DS1 INTERFACE", "Code", "TN464", "Vintage", "no board", "Location", "1"),
				Fields(b, "BoardNumber", "005V1", "BoardType", "ANA MM", "Code", "MM711", "Vintage", "HW31 FW093", "Location", "2", "Port1", "01", "Port2", "02", "Port3", "u", "Port4", "u"),
				Fields(b, "BoardNumber", "005V2", "BoardType", "DS1 MM", "Code", "MM710", "Vintage", "HW05 FW017", "Location", "2"));
			var cap = mForms.DisplayCapacityArrayData;
			WriteForm(config, mForms.DisplayCapacity, new object[] { Fid(mForms.DisplayCapacity, "MemoryModel"), "Large",
				Fid(cap, "Description"), "Media Gateways", Fid(cap, "Used"), "2", Fid(cap, "Available"), "248", Fid(cap, "Limit"), "250",
				Fid(cap, "Description", 1), "Stations", Fid(cap, "Used", 1), "120", Fid(cap, "Available", 1), "2880", Fid(cap, "Limit", 1), "3000",
				Fid(cap, "Description", 2), "Not Listed", Fid(cap, "Used", 2), "1" });
			WriteForm(config, mForms.ListMarkedPorts, Fields(mForms.ListMarkedPorts, "Port", "01A0201", "BoardType", "CONTROL-LAN"));
			var a = mForms.DisplayAlarms;
			WriteForm(config, a, Fields(a, "Port", "01A02", "MtceName", "CLAN-BD", "OnBoard", "n", "AlarmType", "MINOR", "Ack1", "y", "Ack2", "n",
				"DateAlarmed", "05/01/10:31", "DateResolved", "00/00/00:00"));
			var e = mForms.DisplayErrors;
			WriteForm(config, e, Fields(e, "Port", "005V1", "MtceName", "MG-ANA", "ErrType", "1", "AuxData", "0", "FirstOccurence", "05/01/10:00",
				"LastOccurence", "05/01/11:00", "ErrCnt", "3", "ErrRt", "0", "RtHr", "0", "AlSt", "a", "Ac", "n"));
			return config;
		}

		private static string Text(XElement page, string master)
		{
			return Texts(page, master).Single();
		}

		// The load results are answered with OK.
		private static void AnswerResults(Form dialog)
		{
			if (dialog is HVReportForm)
				Field<Button>(dialog, "mOKButton").PerformClick();
		}
	}
}
