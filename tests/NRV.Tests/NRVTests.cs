using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.NRV.Data;
using Galdevia.ProVision.NRV.UI;
using Microsoft.Win32;
using ProVision.Tests;
using Xunit;

namespace NRV.Tests
{
	// The Network Region Viewer's jobs behind the licence check, on configs written with the PVN stand-in.
	public class NRVTests : IDisposable
	{
		private readonly string mRoot = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly string[] mSettings = { "AppDataPath", "ProjectsPath" };
		private readonly object[] mSaved;
		private readonly CMTables mForms = new CMTables();

		private const string CORE = "Connection NR 1 Core1 > NR 2 Core2|Connection NR 1 Core1 > NR 3 Core3|Connection NR 2 Core2 > NR 3 Core3";

		public NRVTests()
		{
			mSaved = mSettings.Select(s => BaseConfig.PVRegKey.GetValue(s)).ToArray();
			BaseConfig.PVRegKey.SetValue("AppDataPath", Path.Combine(mRoot, "AppData"));
			BaseConfig.PVRegKey.SetValue("ProjectsPath", Path.Combine(mRoot, "Projects"));
			NRVConfig.Instance.CustomerName = "ACME";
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
			Registry.CurrentUser.DeleteSubKeyTree(BaseConfig.PV_REG_KEY + "\\" + NRVConfig.Instance.ToolName, false);
			Directory.Delete(mRoot, true);
		}

		// Both layouts draw every region (the master by the switch's release, with the letters of
		// what the region holds) and its direct connections, glued to their regions; a line's weight
		// grows with the bandwidth (no limit, PSTN and 2 Mbit/s widest, dynamic in the middle), a
		// forced IGAR connection is greyed out when IGAR connections are not drawn, and the CAC
		// values are shown.
		// Stacked regions are reached by right-angle lines.
		[Theory]
		[InlineData(Layout.ConcentricCircles, "8.1", "Network Region7_1", "")]
		[InlineData(Layout.StackedAndClustered, "6.3", "Network Region", "1-3 1-9 2-3 3-4")]
		public void LayoutsDrawRegionsAndConnections(Layout layout, string release, string master, string routed)
		{
			NRVConfig.Instance.Layout = layout;
			NRVConfig.Instance.DrawCategory = DrawCategory.DrawAllNRConnections;
			NRVConfig.Instance.DrawIGARConnections = false;
			NRVConfig.Instance.ShowCAC = true;
			var dataset = new NRVDataset();
			dataset.Load(WriteConfig(release));

			XElement page = Diagrams.Shown(() => new NRVDiagramDrawer(new Container()).Draw(dataset)).Element("Pages").Elements("Page").Single();

			var regions = Diagrams.Shapes(page, master).ToDictionary(s => (string)s.Element("Text"), s => (string)s.Element("Shapes").Elements("Shape").Last().Element("Text"));
			Assert.Equal(new Dictionary<string, string> { { "NR 1 Core1", "PMC" }, { "NR 2 Core2", "" }, { "NR 3 Core3", "I" }, { "NR 4 Branch", "GL" }, { "NR 5 Lonely", "" }, { "NR 9 ", "" } }, regions);
			var connections = Diagrams.Shapes(page, "Connection").OrderBy(c => Regions(Diagrams.Flow(page, c))).ToArray();
			Assert.Equal(new[] { "1-2 NoLimit 7", "1-3 256:Kbits 4", "1-9  7", "2-3 Dynamic 4 grey", "3-4 2:Mbits 7" }, connections.Select(c =>
				Regions(Diagrams.Flow(page, c)) + " " + (string)c.Element("Text") + " " + Math.Round(double.Parse(Diagrams.Cell(c, "LineWeight"), CultureInfo.InvariantCulture) * 72)
				+ (Diagrams.Cell(c, "LineColor") == "14" ? " grey" : "")));
			Assert.Equal(routed, string.Join(" ", connections.Where(c => Diagrams.Cell(c, "ShapeRouteStyle") == "1").Select(c => Regions(Diagrams.Flow(page, c)))));
			Assert.Equal("Network Region View - ACME", (string)Diagrams.Shapes(page, "Top Panel").Single().Element("Text"));
		}

		// Core regions only: the stub regions (one direct connection at most) are left out, with
		// their connections.
		[Fact]
		public void CoreCategoryLeavesOutStubRegions()
		{
			NRVConfig.Instance.DrawCategory = DrawCategory.DrawAllCoreNRConnections;
			var dataset = new NRVDataset();
			dataset.Load(WriteConfig("8.1"));

			XElement page = Diagrams.Shown(() => new NRVDiagramDrawer(new Container()).Draw(dataset)).Element("Pages").Elements("Page").Single();

			Assert.Equal(new[] { "NR 1 Core1", "NR 2 Core2", "NR 3 Core3" }, Diagrams.Shapes(page, "Network Region7_1").Select(s => (string)s.Element("Text")).OrderBy(t => t));
			Assert.Equal(CORE, string.Join("|", Diagrams.Flows(page).OrderBy(f => f)));
		}

		// EV's launch line selects the config. OK saves the options; with selected regions only the
		// regions are chosen after loading, and with unselected ones hidden only the chosen regions
		// and the connections between them are drawn.
		[Fact]
		public void EVLaunchSelectsConfigAndOKDrawsSelectedRegions()
		{
			string config = WriteConfig("8.1");
			var form = new MainForm(new[] { "-p", "Lab", "-s", "Sw1", "-c", "Cfg1", "-e", "y" }, 0);
			form.Show();
			Dialogs.Field<RadioButton>(form, "mRadioDrawSelectedNRConnections").Checked = true;
			Dialogs.Field<CheckBox>(form, "mCheckHideUnselectedNRs").Checked = true;
			Dialogs.Field<CheckBox>(form, "mCheckCAC").Checked = false;
			Dialogs.Field<CheckBox>(form, "mCheckIP").Checked = false;
			Dialogs.Field<CheckBox>(form, "mCheckIPIGAR").Checked = false;
			Dialogs.Field<CheckBox>(form, "mCheckIGAR").Checked = false;
			string[] offered = null;

			XElement drawing = Diagrams.Shown(() => Dialogs.Run(() => Dialogs.Call(form, "mOKButton_Click"), dialog =>
			{
				if (dialog is NetworkRegionSelectionForm)
				{
					DataGridView grid = Dialogs.Field<DataGridView>(dialog, "mGrid");
					offered = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value + " " + r.Cells[2].Value).ToArray();
					grid.ClearSelection();
					foreach (int row in new[] { 3, 4, 5 })
						grid.Rows[row].Selected = true;
					Dialogs.Field<Button>(dialog, "mButtonDeselectHighlighted").PerformClick();
					dialog.BeginInvoke((Action)Dialogs.Field<Button>(dialog, "mOKButton").PerformClick);
				}
			}));
			form.Close();

			Assert.Equal(config, ((string)Dialogs.Call(form, "GetConfig")).Replace('\\', '/'));
			Assert.Equal(DrawCategory.DrawSelectedNRConnections, NRVConfig.Instance.DrawCategory);
			Assert.True(NRVConfig.Instance.HideUnselectedNRs);
			Assert.False(NRVConfig.Instance.ShowCAC);
			Assert.True(NRVConfig.Instance.DrawIPConnections, "one connection kind stays checked");
			Assert.False(NRVConfig.Instance.DrawIGARConnections);
			Assert.Equal(new[] { "1 Core1", "2 Core2", "3 Core3", "4 Branch", "5 Lonely", "9 " }, offered);
			XElement page = drawing.Element("Pages").Elements("Page").Single();
			Assert.Equal(new[] { "NR 1 Core1", "NR 2 Core2", "NR 3 Core3" }, Diagrams.Shapes(page, "Network Region7_1").Select(s => (string)s.Element("Text")).OrderBy(t => t));
			Assert.Equal(CORE, string.Join("|", Diagrams.Flows(page).OrderBy(f => f)));
			Assert.All(Diagrams.Shapes(page, "Connection"), c => Assert.Equal("", (string)c.Element("Text")));
		}

		// View Report reloads the saved report: the codec sets, locations, regions with what they
		// hold, connections (with the state of the reverse direction) and intervening regions; the
		// connections' grid shows its rows.
		[Fact]
		public void ViewReportReloadsSavedReport()
		{
			var loaded = new NRVDataset();
			loaded.Load(WriteConfig("8.1"));
			loaded.Save();
			NRTables shown = null;
			int gridRows = 0;

			Dialogs.Run(() => Dialogs.Call(new MainForm(null, 0), "mViewReportButton_Click"), dialog =>
			{
				if (dialog is Galdevia.ProVision.NRV.UI.ConfigResultsForm)
				{
					DataGrid grid = Dialogs.Field<DataGrid>(dialog, "mGridConnections");
					Dialogs.Field<TabControl>(dialog, "mTabControl").SelectedTab = (TabPage)grid.Parent;
					gridRows = grid.VisibleRowCount;
					shown = (NRTables)grid.DataSource;
					dialog.Close();
				}
			});

			Assert.Equal(new[] { "1 G.711MU, G.729 none, aes", "2 G.729 aes" }, Rows(shown.CodecSet));
			Assert.Equal(new[] { "1 Berlin" }, Rows(shown.Location));
			Assert.Equal("1|Core1|1|1|4000|True|1|2|True|True|True|True", Columns(shown.NetworkRegion.FindByRegion(1), "Region", "Name", "Location", "CodecSet", "IGARLDN", "DPT", "CLANs", "IPPhones", "HasCLANs", "HasMedpros", "HasPhones", "Selected"));
			Assert.Equal("4|5|lsp1|True|True|False|True|False", Columns(shown.NetworkRegion.FindByRegion(4), "Region", "MediaGateways", "MediaServers", "StubNR", "HasSurvProcInclLSPs", "HasSurvProcExclLSPs", "HasGateways", "HasExternalReference"));
			Assert.True((bool)shown.NetworkRegion.FindByRegion(9)["HasExternalReference"]);
			Assert.Equal(new[] { "1|2|NoLimit|1|NoLimit|||n|OK", "1|3|Limited|1|256:Kbits|256||y|Missing", "2|3|Dynamic|1|Dynamic|||f|Missing",
				"3|4|Limited|2|2:Mbits|2048||n|Different", "2|4|Indirect|1|||3|n|Missing", "1|9|pstn|pstn||||n|Missing" },
				shown.Connection.Select(c => Columns(c, "RegionA", "RegionB", "Type", "CodecSet", "CAC", "BandwidthKbits", "InterveningRegion1", "IGAR", "ReverseStatus")));
			Assert.Equal(6, gridRows);
			Assert.Equal(new[] { "3" }, Rows(shown.InterveningRegion));
		}

		// Help says where it looked for the help file, which is not in the tree.
		[Fact]
		public void HelpWithoutHelpFileSaysWhereItLooked()
		{
			string message = Dialogs.Run(() => Dialogs.Call(new MainForm(null, 0), "DisplayHelp")).Single();

			Assert.Contains(NRVConfig.Instance.HelpPath, message);
		}

		// A CM config of that release: regions 1 to 3 connected to each other (without limit, limited
		// to 256 Kbit/s with IGAR overflow, by dynamic CAC with forced IGAR), 4 to 3 (2 Mbit/s; 4 says
		// 1 Mbit/s back) and through 3 to 2, 5 to none, 1 to 9 (not administered) through the PSTN.
		// Region 1 has a C-LAN, a media processor and two IP phones, region 4 gateway 5 and an LSP.
		private string WriteConfig(string release)
		{
			string config = Diagrams.Config(Path.Combine(mRoot, "Projects"), "Communication Manager " + release);
			Diagrams.WriteForm(config, mForms.Locations, new[] { "Number", "1", "Name", "Berlin" });
			Diagrams.WriteForm(config, mForms.IPNetworkRegion, Region("1", "Core1", "1"), Region("2", "Core2", ""), Region("3", "Core3", ""),
				Region("4", "Branch", ""), Region("5", "Lonely", ""));
			Diagrams.WriteForm(config, mForms.IPNetworkRegionParameters, Connection("1", "2", "1", "y", "NoLimit", "n"), Connection("2", "1", "1", "y", "NoLimit", "n"),
				Connection("1", "3", "1", "y", "256:Kbits", "y"), Connection("2", "3", "1", "y", "Dynamic", "f"), Connection("3", "4", "2", "y", "2:Mbits", "n"),
				Connection("4", "3", "2", "y", "1:Mbits", "n"), Connection("2", "4", "1", "n", "", "n", "InterveningRegion1", "3"),
				Connection("1", "9", "pstn", "y", "", "n"), Connection("1", "5", "", "", "", ""));
			Diagrams.WriteForm(config, mForms.IPCodecSet, new[] { "CodecSet", "1", "AudioCodec", "G.711MU", "MediaEncryption", "none" },
				new[] { "CodecSet", "1", "AudioCodec", "G.729", "MediaEncryption", "aes" }, new[] { "CodecSet", "2", "AudioCodec", "G.729", "MediaEncryption", "aes" });
			Diagrams.WriteForm(config, mForms.IPInterface, new[] { "Slot", "01A02", "Type", "C-LAN", "NetworkRegion", "1" },
				new[] { "Slot", "01A03", "Type", "MEDPRO", "NetworkRegion", "1" });
			Diagrams.WriteForm(config, mForms.ListRegisteredIpStations, new[] { "Extension", "1001", "NetworkRegion", "1" }, new[] { "Extension", "1002", "NetworkRegion", "1" });
			Diagrams.WriteForm(config, mForms.MediaGateway, new[] { "Number", "5", "Type", "g450", "Location", "1", "NetworkRegion", "4" });
			Diagrams.WriteForm(config, mForms.SurvivableProcessor, new[] { "NetworkRegion", "4", "Type", "lsp", "NodeName", "lsp1" });
			return config;
		}

		private static string[] Region(string region, string name, string location)
		{
			return new[] { "Region", region, "Name", name, "Location", location, "CodecSet", "1", "IGARLDN", region == "1" ? "4000" : "",
				"DialPlanTransparency", region == "1" ? "y" : "n" };
		}

		private static string[] Connection(string region, string dst, string codecSet, string directWan, string limit, string igar, params string[] more)
		{
			return new[] { "Region", region, "DstRegion", dst, "CodecSet", codecSet, "DirectWan", directWan, "WanBwLimits", limit, "IGAR", igar }.Concat(more).ToArray();
		}

		// "1-3" for a flow between NR 1 and NR 3.
		private static string Regions(string flow)
		{
			return string.Join("-", flow.Split('>').Select(s => s.Trim().Split(' ')[s.Trim().StartsWith("Connection") ? 2 : 1]));
		}

		private static string Columns(DataRow row, params string[] columns)
		{
			return string.Join("|", columns.Select(c => row[c]));
		}

		private static string[] Rows(DataTable table)
		{
			return table.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)).ToArray();
		}
	}
}
