using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.TV.Data;
using Galdevia.ProVision.TV.UI;
using Microsoft.Win32;
using ProVision.Tests;
using static ProVision.Tests.Diagrams;
using Xunit;
using Form = System.Windows.Forms.Form;
using static ProVision.Tests.Dialogs;

namespace TV.Tests
{
	// The Trunk Viewer's jobs behind the licence check, on the main form as Main makes it, and two
	// switches' configs written with the PVN stand-in: Sw1 and Sw2 of project Lab, joined by an H.323
	// trunk (Sw1 group 1, Sw2 group 5) whose signaling groups run between 10.0.0.1 and 10.0.0.2; Sw1
	// has a CO trunk to the provider BT (group 2) and a tie trunk (group 3) no route pattern names;
	// Sw2 a tie trunk (group 6) and, on platform 6, one of four servers. Both have extension 1000.
	public class TVTests : IDisposable
	{
		private const string CFG1 = "Lab.prj\\Sw1.swi\\Cfg1.cfg", CFG2 = "Lab.prj\\Sw2.swi\\Cfg1.cfg";
		private readonly string mRoot = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly string[] mSettings = { "AppDataPath", "ProjectsPath" };
		private readonly object[] mSaved;
		private readonly CMTables mForms = new CMTables();
		private readonly List<Form> mOpenForms = new List<Form>();

		public TVTests()
		{
			mSaved = mSettings.Select(s => BaseConfig.PVRegKey.GetValue(s)).ToArray();
			BaseConfig.PVRegKey.SetValue("AppDataPath", Path.Combine(mRoot, "AppData"));
			BaseConfig.PVRegKey.SetValue("ProjectsPath", Path.Combine(mRoot, "Projects"));
			WriteConfig("Sw1", "16", new[] { TrunkGroup("1", "10", "isdn", "To Sw2", "101", "H.323", "1"), TrunkGroup("2", "5", "co", "BT", "102", "PRI/BRI", ""),
				TrunkGroup("3", "4", "tie", "", "103", "", "") }, "1", "10.0.0.1", "10.0.0.2", new[] { "1", "2" }, "1000", "1001");
			WriteConfig("Sw2", "6", new[] { TrunkGroup("5", "10", "isdn", "To Sw1", "201", "H.323", "2"), TrunkGroup("6", "4", "tie", "", "206", "", "") },
				"2", "10.0.0.2", "10.0.0.1", new[] { "5", "6" }, "1000");
		}

		public void Dispose()
		{
			foreach (Form form in mOpenForms)
				form.Dispose();
			for (int i = 0; i < mSettings.Length; i++)
			{
				if (mSaved[i] == null)
					BaseConfig.PVRegKey.DeleteValue(mSettings[i], false);
				else
					BaseConfig.PVRegKey.SetValue(mSettings[i], mSaved[i]);
			}
			Registry.CurrentUser.DeleteSubKeyTree(BaseConfig.PV_REG_KEY + "\\" + TVConfig.Instance.ToolName, false);
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\Galdevia\ProVision\TV", false);
			Directory.Delete(mRoot, true);
		}

		// New Project: the switches of the configs ticked, their trunk groups, and a connection per
		// trunk group: the H.323 groups matched by their signaling groups, the CO group to its
		// provider, the tie groups unmatched.
		[Fact]
		public void NewProjectHoldsSwitchesTrunkGroupsAndMatchedConnections()
		{
			TVMainForm form = NewProject("Net", CFG1, CFG2);

			TVTables tables = Dataset(form).TVTables;
			Assert.Equal("Trunk Viewer - Untitled", form.Text);
			Assert.Equal(new[] { "Sw1 16 8.1 Lab.prj/Sw1.swi/Cfg1.cfg", "Sw2 $S8700,S8710,S8720,S8730 8.1 Lab.prj/Sw2.swi/Cfg1.cfg" }, Rows(tables.Switch));
			Assert.Equal(new[] { "Sw1 1 isdn H.323 10 H.323 101", "Sw1 2 co PRI/BRI 5 co 102", "Sw1 3 tie  4 tie 103", "Sw2 5 isdn H.323 10 H.323 201", "Sw2 6 tie  4 tie 206" },
				Rows(tables.TrunkGroup));
			Assert.Equal(new[] { "Sw1 1 1", "Sw2 5 2" }, Rows(tables.H_323));
			Assert.Equal(new[] { "Sw1 1 Sw2 5  H.323 0", "Sw1 2 <pstn> 0 BT co 0", "Sw1 3 <unmatched> 0  tie 0", "Sw2 5 Sw1 1  H.323 0", "Sw2 6 <unmatched> 0  tie 0" },
				Rows(tables.Connection));
			Assert.Equal(new[] { "Sw1", "Sw2" }, tables.CMTables.Keys.OrderBy(k => k));
		}

		// Trunk matching: two trunk groups matched are each other's far end; matching one elsewhere
		// unmatches the other.
		[Fact]
		public void TrunkMatchingSetsBothFarEnds()
		{
			TVMainForm form = NewProject("Net", CFG1, CFG2);

			Match(form, "Sw1", 3, "Sw2", 6);
			string[] matched = Rows(Dataset(form).TVTables.Connection);
			Match(form, "Sw1", 3, "<adjunct>", null);

			Assert.Contains("Sw1 3 Sw2 6  tie 0", matched);
			Assert.Contains("Sw2 6 Sw1 3  tie 0", matched);
			Assert.Equal(new[] { "Sw1 1 Sw2 5  H.323 0", "Sw1 2 <pstn> 0 BT co 0", "Sw1 3 <adjunct> 0  tie 0", "Sw2 5 Sw1 1  H.323 0", "Sw2 6 <unmatched> 0  tie 0" },
				Rows(Dataset(form).TVTables.Connection));
		}

		// Save As then Open gives the same tables, and the CM tables of the switches read again; a failed Save keeps the changes.
		[Fact]
		public void SaveThenOpenGivesSameTables()
		{
			TVMainForm form = NewProject("Net", CFG1, CFG2);
			Match(form, "Sw1", 3, "Sw2", 6);
			string file = Path.Combine(mRoot, "Net.atv");
			Assert.Empty(Run(form, "mFileSaveAs_Click", dialog => Dialogs.ChooseFile(dialog, file)));

			TVMainForm opened = NewForm();
			Assert.Empty(Run(opened, "mFileOpen_Click", dialog => Dialogs.ChooseFile(dialog, file)));

			Assert.Equal("Trunk Viewer - Net", opened.Text);
			Assert.Equal(Dataset(form).TVTables.GetXml(), Dataset(opened).TVTables.GetXml());
			Assert.Equal("Net", Dataset(opened).Title[0].CustomerName);
			Assert.Equal(new[] { "1000" }, Dataset(opened).TVTables.CMTables["Sw2"].ListExtensionType.Select(e => e.Extension));
			Assert.False(Dataset(opened).HasChanges());

			// A save whose write fails (a folder now stands at the file's path) leaves the change unsaved.
			Match(opened, "Sw1", 3, "<adjunct>", null);
			File.Delete(file);
			Directory.CreateDirectory(file);
			Assert.Single(Run(opened, "mFileSave_Click", null));
			Assert.True(Dataset(opened).HasChanges());
		}

		// A file that is not a trunk project is refused, and no project is open.
		[Fact]
		public void OpenRefusesFileThatIsNoProject()
		{
			string file = Path.Combine(mRoot, "Bad.atv");
			File.WriteAllText(file, "<TVTables />");
			TVMainForm form = NewForm();

			string message = Run(form, "mFileOpen_Click", dialog => Dialogs.ChooseFile(dialog, file)).Single();

			Assert.Equal(string.Format("failed to load project from file {0}: invalid TV project file", file), message);
			Assert.Equal("Trunk Viewer", form.Text);
		}

		// Archive (after the password warning) zips the project file and its ProVision project;
		// Archive Info tells what an archive holds; Restore brings both back and opens the project.
		[Fact]
		public void ArchiveThenRestoreGivesProjectBack()
		{
			TVMainForm form = NewProject("Net", CFG1, CFG2);
			string file = Path.Combine(TVConfig.Instance.TVDataPath, "Net.atv"), archive = Path.Combine(mRoot, "Net.tva");
			Run(form, "mFileSaveAs_Click", dialog => Dialogs.ChooseFile(dialog, file));
			Assert.Empty(Run(form, "mFileArchive_Click", dialog =>
			{
				if (dialog.GetType().Name == "ArchiveWarning")
					Field<Button>(dialog, "m_btnYes").PerformClick();
				else
					Dialogs.ChooseFile(dialog, archive);
			}));
			string[] entries = ZipFile.OpenRead(archive).Entries.Select(e => e.FullName).ToArray();
			File.Delete(file);
			Directory.Delete(Path.Combine(mRoot, "Projects", "Lab.prj"), true);

			TVMainForm restored = NewForm();
			string info = Run(restored, "mFileArchiveInfo_Click", dialog => Dialogs.ChooseFile(dialog, archive)).Single();
			Assert.Empty(Run(restored, "mFileRestore_Click", dialog => Dialogs.ChooseFile(dialog, archive)));

			Assert.Contains("Net.atv", entries);
			Assert.Contains("Lab.prj/Sw2.swi/Cfg1.cfg/trunk-group.tbl", entries);
			Assert.Equal(string.Format("Project: Net\nRestored as: {0}\nConfigs:\nLab.prj/Sw1.swi/Cfg1.cfg (Sw1)\nLab.prj/Sw2.swi/Cfg1.cfg (Sw2)", file), info);
			Assert.Equal("Trunk Viewer - Net", restored.Text);
			Assert.Equal(Dataset(form).TVTables.GetXml(), Dataset(restored).TVTables.GetXml());
			Assert.True(File.Exists(Path.Combine(mRoot, "Projects", "Lab.prj", "Sw1.swi", "Cfg1.cfg", "trunk-group.tbl")));
			Assert.Contains(new[] { "Info", "", "Passwords processed successfully" }, LogItems(form));
			Assert.Contains(new[] { "Info", "", "Project archived." }, LogItems(form));
		}

		// Archiving with no ProVision project in the projects folder: the passwords cannot be
		// processed, which the log tells.
		[Fact]
		public void PasswordsWithoutProjectsLogCannotProcess()
		{
			BaseConfig.PVRegKey.SetValue("ProjectsPath", Path.Combine(mRoot, "Missing"));
			TVMainForm form = NewProject("Empty");

			Run(form, "mFileArchive_Click", dialog =>
			{
				if (dialog.GetType().Name == "ArchiveWarning")
					Field<Button>(dialog, "m_btnYes").PerformClick();
				else
					dialog.Close();
			});
			Application.DoEvents();

			Assert.Contains(new[] { "Error", "", "Cannot process passwords" }, LogItems(form));
		}

		// Change Current adds the configs ticked, matching their H.323 groups both ways, and keeps
		// the configs still ticked, under the new name; Sync reads the configs again. The far ends
		// chosen stay where their trunk groups do, and one chosen leaves its new match unmatched.
		[Fact]
		public void ChangeCurrentAndSyncKeepFarEndsChosen()
		{
			TVMainForm form = NewProject("Net", CFG1);
			Match(form, "Sw1", 2, "<adjunct>", null);
			ConfigNode(form, CFG2).Checked = true;
			Run(form, "mFileChangeCurrent_Click", null);
			string[] added = Rows(Dataset(form).TVTables.Connection);
			Match(form, "Sw1", 1, "<ignore>", null);
			ConfigNode(form, CFG2).Checked = false;
			Run(form, "mFileChangeCurrent_Click", null);
			ConfigNode(form, CFG2).Checked = true;
			Run(form, "mFileChangeCurrent_Click", null);
			string[] ignored = Rows(Dataset(form).TVTables.Connection);
			WriteForm("Sw1", mForms.TrunkGroup, TrunkGroup("2", "5", "co", "BT", "102", "PRI/BRI", ""), TrunkGroup("4", "2", "tie", "", "104", "", ""));

			Run(form, "mFileSync_Click", null);
			string[] synced = Rows(Dataset(form).TVTables.Connection);
			ConfigNode(form, CFG2).Checked = false;
			Field<TextBox>(form, "mProjectNameText").Text = "Net2";
			Run(form, "mFileChangeCurrent_Click", null);

			Assert.Equal(new[] { "Sw1 1 Sw2 5  H.323 0", "Sw1 2 <adjunct> 0  co 0", "Sw1 3 <unmatched> 0  tie 0", "Sw2 5 Sw1 1  H.323 0", "Sw2 6 <unmatched> 0  tie 0" }, added);
			Assert.Equal(new[] { "Sw1 1 <ignore> 0  H.323 0", "Sw1 2 <adjunct> 0  co 0", "Sw1 3 <unmatched> 0  tie 0", "Sw2 5 <unmatched> 0  H.323 0", "Sw2 6 <unmatched> 0  tie 0" }, ignored);
			Assert.Equal(new[] { "Sw1 2 <adjunct> 0  co 0", "Sw1 4 <unmatched> 0  tie 0", "Sw2 5 <unmatched> 0  H.323 0", "Sw2 6 <unmatched> 0  tie 0" }, synced);
			Assert.Equal(new[] { "Sw1 2 <adjunct> 0  co 0", "Sw1 4 <unmatched> 0  tie 0" }, Rows(Dataset(form).TVTables.Connection));
			Assert.Equal("Net2", Dataset(form).Title[0].CustomerName);
			Assert.True(ConfigNode(form, CFG1).Checked);
		}

		// Run Analysis lists in the log an unmatched trunk, a trunk group no route pattern names and
		// an extension in use on both switches.
		[Fact]
		public void AnalysisLogsUnmatchedUnreferencedAndDuplicate()
		{
			TVMainForm form = NewProject("Net", CFG1, CFG2);

			Run(form, "mToolsAnalysis_Click", null);

			List<string[]> log = LogItems(form);
			Assert.Contains(new[] { "Warning", "Sw1", "No matching trunk-group has been specified for trunk-group 3." }, log);
			Assert.Contains(new[] { "Warning", "Sw1", "trunk-group 3 is not referenced by any route-pattern." }, log);
			Assert.Contains(new[] { "Warning", "Duplicate Extension Check", "Extension 1000 is in use in machines Sw1 and Sw2." }, log);
			Assert.Equal(4, log.Count);
		}

		// Draw, with the direct-connected layout and unmatched trunks not drawn: Sw2's server is
		// asked for first; the network page has both switches, the PSTN cloud and a trunk for the
		// H.323 and the CO trunk groups; the Trunk Listing lists the unmatched trunks. A second Draw,
		// with unmatched trunks drawn, draws again, and Change Current to Sw1's config then keeps the
		// project open.
		[Fact]
		public void DrawGivesNetworkAndTrunkListingPages()
		{
			TVMainForm form = NewProject("Net", CFG1, CFG2);
			Field<ToolStripMenuItem>(form, "mOptionsDrawUnmatched").PerformClick();
			string[] servers = null;

			XElement drawing = Diagrams.Shown(() => Run(form, "mToolsDraw_Click", dialog => servers = ChooseServer(dialog, "S8710")));

			Assert.Equal(new[] { "S8700", "S8710", "S8720", "S8730" }, servers);
			Assert.Equal("S8710", Dataset(form).TVTables.Switch.FindByName("Sw2").Platform);
			var pages = drawing.Element("Pages").Elements("Page").ToList();
			Assert.Equal(new[] { "Trunk View", "Trunk Listing" }, pages.Select(p => (string)p.Attribute("Name")));
			Assert.Equal(new[] { "Sw1\nCM 8.1", "Sw2\nCM 8.1" }, Texts(pages[0], "Machine").OrderBy(t => t));
			Assert.Equal(new[] { "BT" }, Texts(pages[0], "PSTN Cloud"));
			XElement[] trunks = Shapes(pages[0], "Trunk L").Concat(Shapes(pages[0], "Trunk R")).ToArray();
			Assert.Equal(new[] { "TG1 TAC 101  Sig Grp 1 (10)", "TG2 TAC 102 (5)" }, trunks.Select(t => SubText(t, "Trunk Details A")).OrderBy(t => t));
			Assert.Equal("Trunk Viewer - Net", SubText(Shapes(pages[0], "Top Panel").Single(), "Title"));
			Assert.Equal(new[] { "TG3 TAC 103 (4) <-- tie --> unmatched", "TG6 TAC 206 (4) <-- tie --> unmatched" }, Texts(pages[1], "Unmatched Entry"));
			Assert.Empty(Shapes(pages[1], "Matched Entry"));

			// Sw1's H.323 trunk group is given to an adjunct and its tie trunk group Sw2 as far end but no
			// trunk group (as a saved project may hold it): the tie trunk runs to Sw2, though no row
			// before it named Sw2, and Sw2's two unmatched trunks to the Unmatched cloud.
			Field<ToolStripMenuItem>(form, "mOptionsDrawUnmatched").PerformClick();
			Match(form, "Sw1", 1, "<adjunct>", null);
			((TVTables.ConnectionRow)Dataset(form).TVTables.Connection.Rows.Find(new object[] { "Sw1", 3 })).TGB_SwitchName = "Sw2";
			List<string> messages = null;
			XElement again = Diagrams.Shown(() => messages = Run(form, "mToolsDraw_Click", dialog => dialog.Close()));
			Assert.DoesNotContain(LogItems(form), i => i[0] == "Error");
			Assert.Empty(messages);
			Assert.Equal(new[] { "Trunk View", "Trunk Listing" }, again.Element("Pages").Elements("Page").Select(p => (string)p.Attribute("Name")));
			Assert.Equal(new[] { "Trunk L Sw2\nCM 8.1 > Unmatched", "Trunk L Sw2\nCM 8.1 > Unmatched", "Trunk R BT > Sw1\nCM 8.1", "Trunk R Sw2\nCM 8.1 > Sw1\nCM 8.1" },
				Flows(again.Element("Pages").Elements("Page").First()).OrderBy(f => f));
			ConfigNode(form, CFG2).Checked = false;
			Assert.Empty(Run(form, "mFileChangeCurrent_Click", null));
			Assert.Equal("Net", Dataset(form).Title[0].CustomerName);
			Assert.Equal(new[] { "Sw1" }, Dataset(form).GetDeviceList());
		}

		// With the cloud layout chosen in the options, the drawing is the cloud page: the switches
		// round the IP cloud, with a trunk from each end of the H.323 trunk.
		[Fact]
		public void CloudLayoutDrawsCloudPage()
		{
			TVMainForm form = NewProject("Net", CFG1, CFG2);
			Field<ToolStripMenuItem>(form, "mOptionsCloud").PerformClick();

			XElement drawing = Diagrams.Shown(() => Run(form, "mToolsDraw_Click", dialog => ChooseServer(dialog, "S8700")));

			XElement page = drawing.Element("Pages").Elements("Page").Single();
			Assert.Equal("Cloud View", (string)page.Attribute("Name"));
			Assert.Single(Shapes(page, "IP Cloud"));
			Assert.Equal(2, Shapes(page, "Machine").Count());
			Assert.Equal(new[] { "Sw1 TG1 TAC 101 Sig Grp 1 (10)", "Sw2 TG5 TAC 201 Sig Grp 2 (10)" },
				Shapes(page, "IP Trunk L").Concat(Shapes(page, "IP Trunk R")).Select(t => SubText(t, "Trunk Details")).OrderBy(t => t));
		}

		// Enterprise Viewer's launch line makes the project of its configs, with its title, and draws it.
		[Fact]
		public void EVLaunchCreatesAndDrawsProject()
		{
			var form = new TVMainForm(new[] { "-e", "y", "-r", "Enterprise", "-f", "2", "-g", CFG1, "-g", CFG2 }, 0);
			mOpenForms.Add(form);

			XElement drawing = Diagrams.Shown(() => Dialogs.Run(form.Show, dialog => Answer(dialog, d => ChooseServer(d, "S8720"))));

			Assert.Equal("Enterprise", Dataset(form).Title[0].CustomerName);
			Assert.Equal(2, Dataset(form).TVTables.Switch.Count);
			var pages = drawing.Element("Pages").Elements("Page").ToList();
			Assert.Equal(new[] { "Trunk View", "Trunk Listing" }, pages.Select(p => (string)p.Attribute("Name")));
			Assert.Equal("Trunk Viewer - Enterprise", SubText(Shapes(pages[1], "Top Panel").Single(), "Title"));
		}

		// Help says where it looked for the help file, which is not in the tree.
		[Fact]
		public void HelpWithoutHelpFileSaysWhereItLooked()
		{
			string message = Run(NewForm(), "mHelpContents_Click", null).Single();

			Assert.Contains(TVConfig.Instance.HelpPath, message);
		}

		private TVMainForm NewForm()
		{
			var form = new TVMainForm(null, 0);
			mOpenForms.Add(form);
			form.Show();
			return form;
		}

		// New Project with the configs ticked in the tree.
		private TVMainForm NewProject(string name, params string[] configs)
		{
			TVMainForm form = NewForm();
			foreach (string config in configs)
				ConfigNode(form, config).Checked = true;
			Field<TextBox>(form, "mProjectNameText").Text = name;
			Assert.Empty(Run(form, "mFileNew_Click", null));
			return form;
		}

		private static TreeNode ConfigNode(TVMainForm form, string config)
		{
			TreeView tree = Field<TreeView>(form, "mConfigTree");
			return tree.Nodes.Cast<TreeNode>().SelectMany(p => p.Nodes.Cast<TreeNode>()).SelectMany(s => s.Nodes.Cast<TreeNode>()).Single(n => (string)n.Tag == config);
		}

		private static TVDataset Dataset(TVMainForm form)
		{
			return Field<TVProject>(form, "mProject").TVDataset;
		}

		// Selects the connection of the trunk group, chooses its far end and applies it.
		private static void Match(TVMainForm form, string switchName, int group, string farEnd, int? farGroup)
		{
			ListView list = Field<ListView>(form, "mConnectionList");
			list.Items.Cast<ListViewItem>().Single(i => i.Text == switchName && i.SubItems[1].Text == group.ToString()).Selected = true;
			Field<ComboBox>(form, "mFarEndCombo").SelectedItem = farEnd;
			if (farGroup != null)
				Field<ComboBox>(form, "mFarGroupCombo").SelectedItem = farGroup.Value;
			Assert.Empty(Dialogs.Run(Field<Button>(form, "mApplyButton").PerformClick));
		}

		// Chooses the server of Sw2 in the server selection; gives the servers offered.
		private static string[] ChooseServer(Form dialog, string server)
		{
			ComboBox servers = Field<Dictionary<string, ComboBox>>(dialog, "mServers")["Sw2"];
			servers.SelectedItem = server;
			Field<Button>(dialog, "mOKButton").PerformClick();
			return servers.Items.Cast<string>().ToArray();
		}

		// Runs a command of the form; each dialog is answered once.
		private static List<string> Run(Form form, string handler, Action<Form> answer)
		{
			return Dialogs.Run(() => Call(form, handler), dialog => Answer(dialog, answer));
		}

		private static readonly HashSet<Form> sAnswered = new HashSet<Form>();

		private static void Answer(Form dialog, Action<Form> answer)
		{
			if (answer != null && !(dialog is TVDrawingProgressForm) && sAnswered.Add(dialog))
				dialog.BeginInvoke(answer, dialog);
		}

		private static List<string[]> LogItems(TVMainForm form)
		{
			return Field<ListView>(form, "mLogList").Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToList();
		}

		// A trunk-group record of the given group number, members, group type, group name, TAC,
		// carrier medium and signaling group.
		private object[] TrunkGroup(params string[] values)
		{
			string[] columns = { "GroupNumber", "NumberOfMembers", "GroupType", "GroupName", "TAC", "CarrierMedium", "SignalingGroup" };
			return columns.Zip(values, (c, v) => new object[] { Fid(mForms.TrunkGroup, c), v }).SelectMany(f => f).ToArray();
		}

		// The config Lab.prj/<name>.swi/Cfg1.cfg of a Communication Manager 8.1 switch: its
		// platform, trunk groups, signaling group (between the two addresses, named by node
		// names), route pattern 1 over the trunk groups given and its extensions.
		private void WriteConfig(string name, string platform, object[][] trunkGroups, string signalingGroup, string near, string far, string[] routed, params string[] extensions)
		{
			string switchPath = Path.Combine(mRoot, "Projects", "Lab.prj", name + ".swi");
			Directory.CreateDirectory(Path.Combine(switchPath, "Cfg1.cfg"));
			File.WriteAllText(Path.Combine(switchPath, name + ".swi.hid"), "Type=Communication Manager 8.1\n");
			WriteForm(name, mForms.SystemParametersCustomerOptions, new object[] { Fid(mForms.SystemParametersCustomerOptions, "Platform"), platform });
			WriteForm(name, mForms.TrunkGroup, trunkGroups);
			var s = mForms.SignalingGroup;
			WriteForm(name, s, new object[] { Fid(s, "GroupNumber"), signalingGroup, Fid(s, "NearEndNodeName"), "procr", Fid(s, "FarEndNodeName"), "far" });
			var n = mForms.NodeNamesIP;
			WriteForm(name, n, new object[] { Fid(n, "Name"), "procr", Fid(n, "IPAddress"), near }, new object[] { Fid(n, "Name"), "far", Fid(n, "IPAddress"), far });
			WriteForm(name, mForms.RoutePattern, new object[] { Fid(mForms.RoutePattern, "Route"), "1" }
				.Concat(routed.SelectMany((tg, i) => new object[] { Fid(mForms.RoutePatternArrayData, "TGNumber", i), tg })).ToArray());
			var a = mForms.AarAnalysis;
			WriteForm(name, a, new object[] { Fid(a, "DialedString"), "2", Fid(a, "Location"), "all", Fid(a, "RoutePattern"), "1" });
			WriteForm(name, mForms.ListExtensionType, extensions.Select(e => new object[] { Fid(mForms.ListExtensionType, "Extension"), e }).ToArray());
		}

		private void WriteForm(string switchName, DataTable form, params object[][] records)
		{
			string file = Path.Combine(mRoot, "Projects", "Lab.prj", switchName + ".swi", "Cfg1.cfg", form.ExtendedProperties[CMTables.FORM] + ".tbl");
			File.Delete(file);
			Diagrams.WriteForm(file, records);
		}

		private static string SubText(XElement shape, string name)
		{
			return (string)shape.Element("Shapes").Elements("Shape").Single(s => ((string)s.Attribute("Name")).StartsWith(name)).Element("Text");
		}
	}
}
