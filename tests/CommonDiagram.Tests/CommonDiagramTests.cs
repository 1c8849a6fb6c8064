using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;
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
			Registry.CurrentUser.DeleteSubKeyTree(BaseConfig.PV_REG_KEY + "\\" + SiteConfig.Instance.ToolName, false);
			Directory.Delete(mRoot, true);
		}

		// Writes a form file of the config with the PVN stand-in, one record per FID/value list.
		private void WriteForm(string form, params object[][] records)
		{
			Diagrams.WriteForm(Path.Combine(mConfig, form + ".tbl"), records);
		}

		// The drawing progress form loads the config and draws it: each location of the config is a
		// shape with its number and name, glued to the switch by a connector; the report of the load reads back.
		[Fact]
		public void DrawsLocationsOfConfigIntoVisio()
		{
			WriteForm("locations", new object[] { 0x10000, "1", 0x20000, "Berlin" }, new object[] { 0x10000, "2", 0x20000, "Paris" });
			var form = new SiteDrawingProgressForm(mConfig);
			var shown = new StringWriter();
			TextWriter console = Console.Out;

			Console.SetOut(shown);
			try
			{
				form.ShowDialog();
			}
			finally
			{
				Console.SetOut(console);
			}

			SiteDataset dataset = form.SiteDataset;
			Assert.False(dataset.HasProcessErrors, string.Join("; ", dataset.EventLog.Select("").Select(r => r["Message"])));
			XElement page = XDocument.Parse(shown.ToString()).Root.Element("Pages").Elements("Page").Single();
			Assert.Equal("Sites", (string)page.Attribute("Name"));
			var shapes = page.Element("Shapes").Elements("Shape").ToList();
			var sites = shapes.Where(s => (string)s.Attribute("Master") == "Location").ToList();
			Assert.Equal(new[] { "1 Berlin", "2 Paris" }, sites.Select(s => (string)s.Element("Text")));
			string switchId = shapes.Single(s => (string)s.Attribute("Master") == "Switch").Attribute("ID").Value;
			var connects = page.Element("Connects").Elements("Connect").Select(c => c.Attribute("FromCell").Value + ">" + c.Attribute("ToSheet").Value);
			Assert.Equal(new[] { "BeginX>" + switchId, "EndX>" + sites[0].Attribute("ID").Value, "BeginX>" + switchId, "EndX>" + sites[1].Attribute("ID").Value }, connects);
			Assert.Equal(8, shapes.Count(s => ((string)s.Attribute("Master")).EndsWith(" Panel")));
			var report = new SiteDataset();
			report.LoadFromReport();
			Assert.Equal(mConfig, report.Title[0].Config);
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
