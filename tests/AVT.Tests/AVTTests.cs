using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Galdevia.ProVision.AVT.Data;
using Galdevia.ProVision.AVT.UI;
using Galdevia.ProVision.Common.CommonData;
using Microsoft.Win32;
using ProVision.Tests;
using Xunit;
using Form = System.Windows.Forms.Form;
using static ProVision.Tests.Dialogs;

namespace AVT.Tests
{
	// The ASCI Visualization Tool's jobs behind the licence check, on inventory XML the test writes.
	public class AVTTests : IDisposable
	{
		private readonly string mRoot = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly object mAppData = BaseConfig.PVRegKey.GetValue("AppDataPath");
		private readonly string mXml;

		// smgr1 and its secondary smgr2; asm1 (Session Manager) related to smgr1 and linked to cm1,
		// aes1, an address no node has, and aes1's LHNR name; weblm1 on another subnet is linked to
		// nothing.
		private const string INVENTORY = @"<inventory>
<node><ip>10.1.0.10</ip><hostname>smgr1</hostname><product>System Manager</product><version>8.1</version><hardware>VMware</hardware><productid>SMGR-1</productid><seid>100</seid></node>
<node><ip>10.1.0.11</ip><hostname>smgr2</hostname><product>System Manager</product><version>8.1</version><seid>110</seid></node>
<node><ip>10.1.0.20</ip><hostname>asm1</hostname><product>Session Manager</product><version>8.1</version><hardware>S8800</hardware><seid>200</seid>
 <smgr><smgrtype>geo</smgrtype><primary><ip>10.1.0.10</ip></primary><secondary><ip>10.1.0.11</ip></secondary></smgr>
 <nic><nicname>eth1</nicname><ipmask>10.1.1.20/24</ipmask></nic>
 <entitylink><nearend><nearip>10.1.0.20</nearip></nearend><farend><farip>10.1.0.30</farip></farend></entitylink>
 <entitylink><nearend><nearip>10.1.0.20</nearip></nearend><farend><farip>10.1.0.40</farip></farend></entitylink>
 <entitylink><nearend><nearip>10.1.0.20</nearip></nearend><farend><farip>10.1.0.99</farip></farend></entitylink>
 <entitylink><nearend><nearip>10.1.0.20</nearip></nearend><farend><farip>aes.example.com</farip></farend></entitylink>
 <lhnr><fqdn>aes.example.com</fqdn><ip>10.1.0.40</ip><port>5061</port></lhnr>
 <relatednode><ip>10.1.0.10</ip><type>System Manager</type></relatednode>
</node>
<node><ip>10.1.0.30</ip><hostname>cm1</hostname><product>Communication Manager</product><version>8.1</version><hardware>G450</hardware><seid>300</seid></node>
<node><ip>10.1.0.40</ip><hostname>aes1</hostname><product>Application Enablement Services - AES</product><version>8.1</version><seid>400</seid></node>
<node><ip>10.2.0.50</ip><hostname>weblm1</hostname><product>Galdevia StandAlone WebLM</product><version>8.1</version><seid>500</seid></node>
</inventory>";

		public AVTTests()
		{
			Directory.CreateDirectory(mRoot);
			BaseConfig.PVRegKey.SetValue("AppDataPath", Path.Combine(mRoot, "AppData"));
			mXml = Write("inventory.xml", INVENTORY);
			AVTConfig.Instance.CustomerName = "ACME";
			AVTConfig.Instance.FileName = mXml;
		}

		public void Dispose()
		{
			if (mAppData == null)
				BaseConfig.PVRegKey.DeleteValue("AppDataPath", false);
			else
				BaseConfig.PVRegKey.SetValue("AppDataPath", mAppData);
			Registry.CurrentUser.DeleteSubKeyTree(BaseConfig.PV_REG_KEY + "\\" + AVTConfig.Instance.ToolName, false);
			Directory.Delete(mRoot, true);
		}

		// OK on the main form saves its settings and draws the inventory: the load results are shown
		// (answered OK), then Visio shows a page for the network, the sub-networks, each manager, the
		// LHNR entries and the acronyms; the network page holds a box per node and the links.
		[Fact]
		public void MainFormDrawsInventory()
		{
			var form = new AVTMainForm(0);
			form.Show();
			Field<TextBox>(form, "mFileText").Text = mXml;
			Field<TextBox>(form, "mCustomerNameText").Text = "Globex";
			Field<CheckBox>(form, "mShowKnownNodesOnlyCheck").Checked = false;

			XElement drawing = Diagrams.Shown(() => Dialogs.Run(() => Call(form, "mOKButton_Click"), AnswerResults));
			form.Close();

			Assert.Equal("Globex", AVTConfig.Instance.CustomerName);
			Assert.False(AVTConfig.Instance.ShowKnownNodesOnly);
			var pages = drawing.Element("Pages").Elements("Page").ToList();
			Assert.Equal(new[] { "Network_Globex", "Sub_Network_Globex", "ASM_10.1.0.20", "LHNR_10.1.0.20", "CM_10.1.0.30", "AcronymsTable" },
				pages.Select(p => (string)p.Attribute("Name")));
			XElement network = pages[0];
			Dictionary<string, string> boxes = Boxes(network);
			Assert.Equal(new[] { "CM_Box cm1", "Entity_Box aes1", "Entity_Box weblm1", "LHNR_Box FQDN : aes.example.com",
				"Missing_Entity_Box IP:10.1.0.99", "SM_Box asm1", "SysMgr_Box smgr1", "SysMgr_Box smgr2" }, boxes.Values.OrderBy(b => b, StringComparer.Ordinal));
			Assert.Equal(new[] {
				"DottedLinked: SysMgr_Box smgr1 - SysMgr_Box smgr2",
				"Linked: Entity_Box aes1 - LHNR_Box FQDN : aes.example.com",
				"Linked: Entity_Box aes1 - SM_Box asm1",
				"Linked: LHNR_Box FQDN : aes.example.com - SM_Box asm1",
				"Linked: Missing_Entity_Box IP:10.1.0.99 - SM_Box asm1",
				"Linked: SM_Box asm1 - CM_Box cm1",
				"Linked: SM_Box asm1 - SysMgr_Box smgr1" }, Links(network, boxes));
			Assert.Equal("Network View_Network_Globex", Text(network, "Top Panel"));
			Assert.Equal("LHNR List for - 10.1.0.20", Text(pages[3], "Top Panel"));
		}

		// With ShowKnownNodesOnly (the default) an address that no inventoried node has is drawn on
		// no page.
		[Fact]
		public void ShowKnownNodesOnlyLeavesUnknownAddressesOut()
		{
			XElement drawing = Diagrams.Shown(() => Dialogs.Run(() => new ProcessingDialog(mXml).ShowDialog(), AnswerResults));

			Assert.Equal(6, drawing.Element("Pages").Elements("Page").Count());
			Assert.DoesNotContain(drawing.Descendants("Shape"), s => (string)s.Attribute("Master") == "Missing_Entity_Box");
			Assert.DoesNotContain("10.1.0.99", drawing.ToString());
		}

		// An inventory that is not well-formed XML is logged as an error in the results, and nothing
		// is drawn.
		[Fact]
		public void MalformedInventoryLogsErrorAndDrawsNothing()
		{
			string xml = Write("broken.xml", "<inventory><node><ip>10.1.0.10</ip></inventory>");
			var dialog = new ProcessingDialog(xml);
			bool okShown = true;

			XElement drawing = Diagrams.Shown(() => Dialogs.Run(() => dialog.ShowDialog(), results =>
			{
				if (results is ASCIReportResultsForm)
				{
					okShown = Field<Button>(results, "mOKButton").Visible;
					Field<Button>(results, "mCancelButton").PerformClick();
				}
			}));

			Assert.Null(drawing);
			Assert.False(okShown);
			Assert.Contains(Field<AVTDataSet>(dialog, "mDataset").EventLog.Select("Severity = 'Error'"),
				r => ((string)r["Message"]).StartsWith("Cannot proceed, " + xml + " has errors."));
		}

		// An entity link without a far end, and a link that another node already lists (in either
		// direction), are logged as warnings; the link is kept once.
		[Fact]
		public void BadAndDuplicateEntityLinksAreWarnings()
		{
			string xml = Write("links.xml", @"<inventory>
<node><ip>10.1.0.20</ip><product>Session Manager</product>
 <entitylink><nearend><nearip>10.1.0.20</nearip></nearend><farend><farip>10.1.0.30</farip></farend></entitylink></node>
<node><ip>10.1.0.30</ip><product>Communication Manager</product>
 <entitylink><nearend><nearip>10.1.0.30</nearip></nearend><farend><farip>10.1.0.20</farip></farend></entitylink>
 <entitylink><nearend><nearip>10.1.0.30</nearip></nearend><farend><farip></farip></farend></entitylink></node>
</inventory>");
			var dataset = new AVTDataSet();

			dataset.Load(xml);

			Assert.Equal(new[] { "Warning: Duplicate EntityLink : <10.1.0.30> to <10.1.0.20>", "Warning: Invalid EntityLink : <10.1.0.30> to <>" },
				dataset.EventLog.Select().Select(r => r["Severity"] + ": " + r["Message"]));
			Assert.Equal("10.1.0.20>10.1.0.30", string.Join(",", dataset.AVTables.EntityLink.Select(l => l.NearIP + ">" + l.FarIP)));
		}

		// A card address without a prefix ("10.1.1.20", not "10.1.1.20/24"), on a card with no name,
		// is taken whole.
		[Fact]
		public void NicAddressWithoutPrefixIsTakenWhole()
		{
			string xml = Write("nic.xml", @"<inventory>
<node><ip>10.1.0.20</ip><product>Session Manager</product><nic><ipmask>10.1.1.20</ipmask></nic></node>
<node><ip>10.1.0.30</ip><product>Communication Manager</product><nic><ipmask>10.1.1.30</ipmask></nic></node>
</inventory>");
			var dataset = new AVTDataSet();

			dataset.Load(xml);

			Assert.Equal("10.1.1.20|,10.1.1.30|", string.Join(",", dataset.AVTables.Nodes.Select(n => n.NicIPs)));
		}

		// "View Report File" writes Report_<time>.xls beside the inventory, with a sheet for each tab
		// of the results: the log, the nodes, the system and session managers, the links and LHNR.
		[Fact]
		public void ReportFileHasSheetPerTab()
		{
			var dataset = new AVTDataSet();
			dataset.Load(mXml);
			var results = new ASCIReportResultsForm(dataset);
			results.Show();

			Dialogs.Run(() => Call(results, "mViewReportFileButton_Click"));
			results.Close();

			string[] report = File.ReadAllLines(Directory.GetFiles(mRoot, "Report_*.xls").Single());
			Assert.Equal(new[] { "Event Log & Analysis", "All Nodes", "System Manager", "Session Manager", "Entity Links", "LHNR" },
				report.Where(l => l.StartsWith("[Sheet] ")).Select(l => l.Substring(8)));
			string[] nodes = report.SkipWhile(l => l != "[Sheet] All Nodes").Skip(1).TakeWhile(l => !l.StartsWith("[Sheet]")).ToArray();
			Assert.StartsWith("Project Name - ACME\tTime Produced - ", nodes[0]);
			Assert.Equal("IPAddress\tProduct\tHostName\tVersion\tHardware\tSEID\tNicIPs\tProductID", nodes[3]);
			Assert.Equal("10.1.0.20\tSession Manager\tasm1\t8.1\tS8800\t200\t10.1.1.20|", nodes[6]);
			Assert.Equal(6, nodes.Count(l => l.StartsWith("10.")));
			string[] lhnr = report.SkipWhile(l => l != "[Sheet] LHNR").ToArray();
			Assert.Equal("10.1.0.20\taes.example.com\t10.1.0.40", lhnr[5]);
		}

		// Help says where it looked for the help file, which is not in the tree.
		[Fact]
		public void HelpWithoutHelpFileSaysWhereItIsLooked()
		{
			var form = new AVTMainForm(0);

			string message = Dialogs.Run(() => Call(form, "DisplayHelp")).Single();

			Assert.Contains(AVTConfig.Instance.HelpPath, message);
		}

		// The System Manager selection lists every System Manager checked; OK keeps those still
		// checked.
		[Fact]
		public void SMGRSelectionKeepsCheckedSystemManagers()
		{
			var dataset = new AVTDataSet();
			dataset.Load(mXml);
			var selection = new SMGRSelectionForm(dataset);
			CheckedListBox list = Field<CheckedListBox>(selection, "mListSMGR");
			string[] listed = list.CheckedItems.Cast<string>().ToArray();

			Dialogs.Run(() => selection.ShowDialog(), dialog =>
			{
				list.SetItemChecked(0, false);
				Field<Button>(dialog, "mOKButton").PerformClick();
			});

			Assert.Equal(new[] { "10.1.0.10", "10.1.0.11" }, listed);
			Assert.Equal(new[] { "10.1.0.11" }, dataset.SelectedSMGRs);
		}

		private string Write(string name, string content)
		{
			string file = Path.Combine(mRoot, name);
			File.WriteAllText(file, content);
			return file;
		}

		// The boxes of a page by shape ID: master and host name (the details where a box has none; an
		// LHNR box's host name shows the product it resolves to).
		private static Dictionary<string, string> Boxes(XElement page)
		{
			return page.Element("Shapes").Elements("Shape").Where(s => ((string)s.Attribute("Master")).EndsWith("_Box"))
				.ToDictionary(s => (string)s.Attribute("ID"), s =>
				{
					var texts = s.Element("Shapes").Elements("Shape").Select(t => (string)t.Element("Text")).ToList();
					return s.Attribute("Master").Value + " " + (string.IsNullOrEmpty(texts[2]) || s.Attribute("Master").Value == "LHNR_Box" ? texts[3] : texts[2]);
				});
		}

		// The connectors of a page, each with the boxes its two ends are glued to.
		private static IEnumerable<string> Links(XElement page, Dictionary<string, string> boxes)
		{
			var masters = page.Element("Shapes").Elements("Shape").ToDictionary(s => (string)s.Attribute("ID"), s => (string)s.Attribute("Master"));
			return page.Element("Connects").Elements("Connect").GroupBy(c => (string)c.Attribute("FromSheet"))
				.Select(g => masters[g.Key] + ": " + string.Join(" - ", g.Select(c => boxes[(string)c.Attribute("ToSheet")])))
				.OrderBy(l => l, StringComparer.Ordinal);
		}

		private static string Text(XElement page, string shapeName)
		{
			return (string)page.Element("Shapes").Elements("Shape").Single(s => (string)s.Attribute("Name") == shapeName).Element("Text");
		}

		// The load results are answered with OK.
		private static void AnswerResults(Form dialog)
		{
			if (dialog is ASCIReportResultsForm)
				Field<Button>(dialog, "mOKButton").PerformClick();
		}
	}
}
