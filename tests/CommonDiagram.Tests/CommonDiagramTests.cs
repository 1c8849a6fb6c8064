using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.NRV.Data;
using Galdevia.ProVision.NRV.UI;
using Microsoft.Win32;
using ProVision.Tests;
using Xunit;

namespace CommonDiagram.Tests
{
	public class CommonDiagramTests : IDisposable
	{
		private readonly string mRoot = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		private readonly string mConfig;
		private readonly object mAppData = BaseConfig.PVRegKey.GetValue("AppDataPath");

		// The config folder and the tools' app data folder (reports) are made under a temp folder.
		public CommonDiagramTests()
		{
			mConfig = Path.Combine(mRoot, "proj.prj", "sw.swi", "cfg.cfg");
			Directory.CreateDirectory(mConfig);
			BaseConfig.PVRegKey.SetValue("AppDataPath", Path.Combine(mRoot, "AppData"));
		}

		public void Dispose()
		{
			if (mAppData == null)
				BaseConfig.PVRegKey.DeleteValue("AppDataPath", false);
			else
				BaseConfig.PVRegKey.SetValue("AppDataPath", mAppData);
			Registry.CurrentUser.DeleteSubKeyTree(BaseConfig.PV_REG_KEY + "\\" + NRVConfig.Instance.ToolName, false);
			Directory.Delete(mRoot, true);
		}

		// Writes a form file of the config with the PVN stand-in, one record per FID/value list.
		private void WriteForm(string form, params object[][] records)
		{
			Diagrams.WriteForm(Path.Combine(mConfig, form + ".tbl"), records);
		}

		// The drawing progress form (NRV's) loads the config and draws it: the template's page gives way to
		// the drawing's, each network region is a shape with its number and name, the connection is glued to
		// both, the eight panels frame the page; the report of the load reads back.
		[Fact]
		public void DrawingProgressFormLoadsAndDrawsConfig()
		{
			var forms = new CMTables();
			Diagrams.WriteForm(mConfig, forms.IPNetworkRegion, new[] { "Region", "1", "Name", "Berlin" }, new[] { "Region", "2", "Name", "Paris" });
			Diagrams.WriteForm(mConfig, forms.IPNetworkRegionParameters, new[] { "Region", "1", "DstRegion", "2", "CodecSet", "1", "DirectWan", "y", "WanBwLimits", "NoLimit" });

			XElement drawing = Diagrams.Shown(() => Dialogs.Run(() => new DrawingProgressForm(mConfig).ShowDialog()));

			XElement page = drawing.Element("Pages").Elements("Page").Single();
			Assert.Equal("Network Region View", (string)page.Attribute("Name"));
			Assert.Equal(new[] { "NR 1 Berlin", "NR 2 Paris" }, Diagrams.Shapes(page, "Network Region7_1").Select(s => (string)s.Element("Text")));
			Assert.Equal(new[] { "Connection NR 1 Berlin > NR 2 Paris" }, Diagrams.Flows(page));
			Assert.Equal(8, page.Element("Shapes").Elements("Shape").Count(s => ((string)s.Attribute("Master")).EndsWith(" Panel")));
			var report = new NRVDataset();
			report.LoadFromReport();
			Assert.Equal(mConfig, report.Title[0].Config);
			Assert.Empty(report.EventLog);
			Assert.Equal(2, report.NRTables.NetworkRegion.Count);
		}

		// A form's array entries become child rows (circuit-pack carriers and their slots); a field
		// the tree names keeps its FID (platform); a form the config lacks gives an empty table.
		[Fact]
		public void AdapterLoadsConfigTables()
		{
			WriteForm("circuit-packs", new object[] { 0x10000, "1", 0x20000, "A", 0x20001, "B",
				0x30000, "2", 0x40000, "TN799", 0x50000, "DP",
				0x30101, "5", 0x40101, "TN2602", 0x50101, "AP" });
			WriteForm("system-parameters customer-options", new object[] { 0x6C050000, "28", 0x20000, "y" });

			var tables = new CMTablesAdapter(mConfig);

			CMTables.CircuitPacksCarrierRow[] carriers = tables.CircuitPacks.FindByCabinetNumber(1).GetCircuitPacksCarrierRows();
			Assert.Equal(new[] { "A", "B" }, carriers.Select(c => c.Carrier));
			Assert.Equal("2 TN799DP", string.Join(",", carriers[0].GetCircuitPacksSlotRows().Select(s => s.SlotNumber + " " + s.Code + s.Suffix)));
			Assert.Equal("5 TN2602AP", string.Join(",", carriers[1].GetCircuitPacksSlotRows().Select(s => s.SlotNumber + " " + s.Code + s.Suffix)));
			Assert.Equal(28, tables.SystemParametersCustomerOptions[0].Platform);
			Assert.Equal("y", tables.SystemParametersCustomerOptions[0].MultiLocation);
			Assert.Equal(0, tables.Cabinet.Count);
		}
	}
}
