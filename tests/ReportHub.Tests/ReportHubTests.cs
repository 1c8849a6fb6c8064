using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.ReportHub;
using Galdevia.ProVision.ReportHub.Data;
using Galdevia.ProVision.ReportHub.Model;
using Microsoft.Win32;
using ProVision.Tests;
using Xunit;
using static ProVision.Tests.Diagrams;
using static ProVision.Tests.Dialogs;
using Button = System.Windows.Forms.Button;
using Form = System.Windows.Forms.Form;

namespace ReportHub.Tests
{
	// Report Hub behind its licence check: the main form as Main creates it, a report chosen and run
	// on configs the test writes with the PVN stand-in (Lab.prj/Cm.swi/Cfg.cfg, a CM config), and
	// the workbook the report saves (the Excel stand-in's plain text) read back.
	public class ReportHubTests : IDisposable
	{
		// station: extension, name, type; button n's feature is BUTTON + n, its data field d BUTTON + n + 0x100 * d
		private const int EXTENSION = unchecked((int)0x8005FF00), NAME = unchecked((int)0x8003FF00), TYPE = 0x4FFF00, BUTTON = unchecked((int)0x801F0100);
		// agent-loginID: login ID, name, skill n and its level (from n = 0); hunt-group: number, name, extension
		private const int LOGIN = 0xFA1FF00, AGENT = 0xFA3FF00, SKILL = unchecked((int)0x8FDEFF01), LEVEL = unchecked((int)0xCE2DFF01), GROUP = 0x11FF00, GROUP_NAME = 0x4FF00, GROUP_EXTENSION = 0x5FF00;
		// vector: number, name, step n's action (from n = 0) and its collect, route-to, announcement and set operands
		private const int VECTOR = unchecked((int)0x8003FF01), VECTOR_NAME = 0x1FF01, ACTION = 0x6FF01, COLLECT = 0x10FF01, ROUTE_TO = 0x28FF01, ANNOUNCEMENT = unchecked((int)0x8024FF01), SET = 0x7201FF01;
		// vdn: extension, name, destination and its value
		private const int VDN = unchecked((int)0x8005FF01), VDN_NAME = unchecked((int)0x8003FF02), DESTINATION = 0x7801FF00, DESTINATION_VALUE = unchecked((int)0x807EFF05);
		// CS1K forms' fields N (N << 16 | 0xFF00), as the report definitions name them; cs tnb: TN, type, description, the number of
		// keys, key 0, CLS, NCOS, TGAR, a 500 set's DN, a trunk's route and member
		private const int F1 = 0x11FF00, F2 = 0x12FF00, F3 = 0x13FF00, F4 = 0x14FF00, F5 = 0x15FF00, CUST = 0x10FF00;
		private const int TN = 0x11FF00, TN_TYPE = 0x11FF01, DES = 0x27FF00, KEYS = 0x29FF00, KEY0 = 0x115FF00, CLS = 0x116FF00, NCOS = 0x12FF00, TGAR = 0x28FF00, DN = 0x1AFF00, RTMB = 0x2BFF00;

		private readonly string m_root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly object m_projectsPath = BaseConfig.PVRegKey.GetValue("ProjectsPath");
		private readonly object m_installPath = BaseConfig.PVRegKey.GetValue("InstallPath");

		private readonly string m_cm;

		public ReportHubTests()
		{
			Directory.CreateDirectory(m_root);
			BaseConfig.PVRegKey.SetValue("ProjectsPath", m_root);
			m_cm = Config("Lab.prj\\Cm.swi\\Cfg.cfg");
		}

		public void Dispose()
		{
			if (m_projectsPath == null)
				BaseConfig.PVRegKey.DeleteValue("ProjectsPath", false);
			else
				BaseConfig.PVRegKey.SetValue("ProjectsPath", m_projectsPath);
			if (m_installPath == null)
				BaseConfig.PVRegKey.DeleteValue("InstallPath", false);
			else
				BaseConfig.PVRegKey.SetValue("InstallPath", m_installPath);
			Registry.CurrentUser.DeleteSubKeyTree(BaseConfig.PV_REG_KEY + "\\ReportHub", false);
			Directory.Delete(m_root, true);
		}

		// Station Buttons: a sheet per button layout of StationButtons.xml, each button with its
		// feature and the feature's data fields (ButtonChanger.txt); an aliased set type takes the
		// layout of the type it stands for, an unknown one the Unsupported layout.
		[Fact]
		public void StationButtonsReportListsEachLayoutsButtons()
		{
			WriteForm(Path.Combine(m_cm, "station.tbl"),
				new object[] { EXTENSION, "1000", NAME, "Anne", TYPE, "9608", BUTTON + 1, "call-appr", BUTTON + 2, "brdg-appr", BUTTON + 0x102, "1", BUTTON + 0x202, "1001", BUTTON + 3, "autodial", BUTTON + 0x103, "5551234" },
				new object[] { EXTENSION, "1001", NAME, "Bob", TYPE, "8410D" },
				new object[] { EXTENSION, "1002", NAME, "Lobby", TYPE, "lobby", BUTTON + 1, "call-appr" });
			WriteForm(Path.Combine(m_cm, "alias station.tbl"), new object[] { 0x1FF01, "lobby", 0x2FF01, "9611" });

			Dictionary<string, List<string[]>> book = RunReport("Station Buttons Report", m_cm);

			Assert.Equal(new[] { "9608, 9611, 9641", "Unsupported", "details" }, book.Keys);
			List<string[]> sets = book["9608, 9611, 9641"];
			Assert.Equal(new[] { "Extension", "Name", "Type", "Buttons" }, sets[0].Take(4));
			Assert.Equal("Button Module", sets[0][27]);
			Assert.Equal(new[] { "1000", "Anne", "9608", "call-appr", "brdg-appr Btn:1 Ext:1001", "autodial Number:5551234" }, sets[2].Take(6));
			Assert.Equal(new[] { "1002", "Lobby", "9611", "call-appr" }, sets[3]);
			Assert.Equal(new[] { "1001", "Bob", "8410D" }, book["Unsupported"][2]);
			Assert.Equal(new[] { "Report", "Station Buttons Report" }, book["details"][0]);
			Assert.Equal(new[] { "Tables", "station", Cell(book["details"], 9, 3) }, book["details"][8]);
		}

		// Agent Skill Usage: each agent's skills with level and the skill's hunt group name, sorted
		// by skill, level and login ID; a skill no hunt group has is a missing skill.
		[Fact]
		public void AgentSkillReportListsSkillsAndMissingSkills()
		{
			WriteForm(Path.Combine(m_cm, "agent-loginID.tbl"),
				new object[] { LOGIN, "3001", AGENT, "Ben", SKILL, "5", LEVEL, "3" },
				new object[] { LOGIN, "3000", AGENT, "Ann", SKILL, "7", LEVEL, "2", SKILL + 1, "5", LEVEL + 1, "1" });
			WriteForm(Path.Combine(m_cm, "hunt-group.tbl"), new object[] { GROUP, "5", GROUP_NAME, "Sales", GROUP_EXTENSION, "4000" });

			Dictionary<string, List<string[]>> book = RunReport("Agent Skill Usage by Skill Report", m_cm);

			Assert.Equal(new[] { "", "", "5", "Sales", "1", "3000", "Ann" }, book["Agent Skills"][1]);
			Assert.Equal(new[] { "", "", "5", "Sales", "3", "3001", "Ben" }, book["Agent Skills"][2]);
			Assert.Equal(new[] { "", "", "7", "2", "3000", "Ann" }, book["Missing Skills"][1]);
		}

		// Vector Scanning: the collect, route-to and messaging steps of each vector with their step
		// number; Variables in Vectors: the steps whose operand is a variable; VDN Usage by Vector:
		// the VDNs that route to each vector; Announcements in Vectors: the steps using each
		// announcement.
		[Fact]
		public void VectorReportsFindStepsVdnsAnnouncementsAndVariables()
		{
			WriteForm(Path.Combine(m_cm, "vector.tbl"), new object[] { VECTOR, "1", VECTOR_NAME, "Main", ACTION, "collect", COLLECT, "4", ACTION + 1, "route-to", ROUTE_TO + 1, "5000",
				ACTION + 2, "announcement", ANNOUNCEMENT + 2, "7000", ACTION + 3, "set", SET + 3, "B" });
			WriteForm(Path.Combine(m_cm, "vdn.tbl"), new object[] { VDN, "6000", VDN_NAME, "Sales VDN", DESTINATION, "Vector Number", DESTINATION_VALUE, "1" },
				new object[] { VDN, "6001", VDN_NAME, "Hunt VDN", DESTINATION, "Hunt Group", DESTINATION_VALUE, "1" });
			WriteForm(Path.Combine(m_cm, "announcement.tbl"), new object[] { EXTENSION, "7000", NAME, "Welcome" }, new object[] { EXTENSION, "7001", NAME, "Unused" });

			List<string[]> scanning = RunReport("Vector Scanning Report", m_cm)["Vector Scanning"];
			Assert.Equal(new[] { "", "", "1", "1", "collect", "", "", "4" }, scanning[1]);
			Assert.Equal(new[] { "", "", "1", "2", "route-to", "5000" }, scanning[2]);
			Assert.Equal(3, scanning.Count);
			Assert.Equal(new[] { "Main", "1", "4", "set", "B" }, RunReport("Variables in Vectors Report", m_cm)["Variables in Vectors"][1]);
			Assert.Equal(new[] { "1", "Main", "6000", "Sales VDN" }, RunReport("VDN Usage by Vector Report", m_cm)["VDN Usage by Vector"].Last());
			Assert.Equal(new[] { "7000", "Welcome", "Main", "1", "3" }, RunReport("Announcements in Vectors Report", m_cm)["Announcements in Vectors"].Last());
		}

		// Vector Scanning on a definition whose display row takes the steps as multi-instance
		// fields: each vector becomes a row per step before the steps are picked.
		[Fact]
		public void VectorScanningReportExpandsMultiFidSteps()
		{
			string report = "Vector Scanning Report", shipped = Path.Combine(Galdevia.ProVision.ReportHub.Model.Config.DataPath, "ReportHub", report), data = Install();
			File.Copy(shipped + ".xls", Path.Combine(data, report + ".xls"));
			File.WriteAllText(Path.Combine(data, report + ".xml"), "<ReportHub><Report><Name>" + report + "</Name><Description>Steps</Description><TemplateFile>" + report + ".xls</TemplateFile>" +
				"<DeviceType>.swi</DeviceType><NameCell>B1</NameCell><NameWorkSheet>details</NameWorkSheet><DateTimeCell/><CustomerCell/><NoteCell/><Tables1stCell/><TablesModified1stCell/>" +
				"<ProjectCell/><DeviceCell/><ConfigCell/></Report>" +
				"<Table><ReportName>" + report + "</ReportName><Name>vector</Name><SortType>Numeric</SortType><SortFID>8003FF01</SortFID></Table>" +
				"<WorkSheet><ReportName>" + report + "</ReportName><Name>Vector Scanning</Name></WorkSheet><WorkSheet><ReportName>" + report + "</ReportName><Name>details</Name></WorkSheet>" +
				"<Display><ReportName>" + report + "</ReportName><WorkSheetName>Vector Scanning</WorkSheetName><TableName>vector</TableName><FIDs>8003FF01,0001FF01,0006FF01,0028FF01,0024FF01,0010FF01</FIDs><MultiFIDs>true</MultiFIDs><Cell>C2</Cell></Display>" +
				string.Concat(new[] { "8003FF01", "0001FF01", "0006FF01", "0028FF01", "0024FF01", "0010FF01" }.Select((fid, i) => "<FID><ReportName>" + report + "</ReportName><WorkSheetName>Vector Scanning</WorkSheetName><TableName>vector</TableName>" +
					"<DisplayFID>" + fid + "</DisplayFID><DataFIDs>" + fid + "</DataFIDs><DataInstances>" + (i < 2 ? 1 : 3) + "</DataInstances><IsKey>" + (i == 0 ? "true" : "false") + "</IsKey><CheckForEmpty>" + (i == 2 ? "true" : "false") + "</CheckForEmpty></FID>")) +
				"</ReportHub>");
			WriteForm(Path.Combine(m_cm, "vector.tbl"), new object[] { VECTOR, "1", VECTOR_NAME, "Main", ACTION, "collect", COLLECT, "4", ACTION + 1, "route-to", ROUTE_TO + 1, "5000", ACTION + 2, "announcement" });

			List<string[]> scanning = RunReport(report, m_cm)["Vector Scanning"];

			Assert.Equal(new[] { "collect", "route-to" }, scanning.Skip(1).Select(r => r[4]));
			Assert.Equal(new[] { "4", "5000" }, new[] { scanning[1][7], scanning[2][5] });
		}

		// Vector Variables (the generic runner): the variables table's fields as the definition
		// lays them out; a vdn variable without an assignment shows its VDN's.
		[Fact]
		public void VectorVariablesReportTakesVdnAssignment()
		{
			WriteForm(Path.Combine(m_cm, "variables.tbl"), new object[] { 0x7001FF01, "A", 0x7003FF01, "vdn", 0x7002FF01, "Sales", 0x7004FF01, "L", 0x7005FF01, "4", 0x7008FF01, "*12", 0x7009FF01, "1234" });

			Assert.Equal(new[] { "A", "vdn", "Sales", "L", "4", "1234", "*12" }, RunReport("Vector Variables Report", m_cm)["Variables"][1]);
		}

		// Button Parameter Placeholder: a model's buttons whose label is a placeholder (%) or missing.
		[Fact]
		public void ButtonParameterPlaceholderReportListsPlaceholders()
		{
			WriteForm(Path.Combine(m_cm, "model.tbl"), new object[] { 3, "M9608", TYPE, "9608", BUTTON + 1, "autodial", BUTTON + 0x201, "%LABEL1", BUTTON + 2, "send-calls", BUTTON + 3, "busy-ind", BUTTON + 0x203, "Busy" });

			List<string[]> rows = RunReport("Button Parameter Placeholder Report", m_cm)["Button Placeholders"];

			Assert.Equal(new[] { "M9608", "*", "autodial", "%LABEL1" }, rows[1]);
			Assert.Equal(new[] { "M9608", "*", "send-calls", "<missing>" }, rows[2]);
			Assert.Equal(3, rows.Count);

			// The same definition with its display row's fields as multi-instance fields lists the same rows.
			string report = "Button Parameter Placeholder Report", shipped = Path.Combine(Galdevia.ProVision.ReportHub.Model.Config.DataPath, "ReportHub", report), data = Install();
			File.Copy(shipped + ".xls", Path.Combine(data, report + ".xls"));
			File.WriteAllText(Path.Combine(data, report + ".xml"), File.ReadAllText(shipped + ".xml").Replace("<MultiFIDs>false</MultiFIDs>", "<MultiFIDs>true</MultiFIDs>").Replace("</ReportHub>",
				string.Concat(new[] { "00000003", "004FFF00" }.Select((fid, i) => "<FID><ReportName>" + report + "</ReportName><WorkSheetName>Button Placeholders</WorkSheetName><TableName>model</TableName>" +
					"<DisplayFID>" + fid + "</DisplayFID><DataFIDs>" + fid + "</DataFIDs><DataInstances>1</DataInstances><IsKey>" + (i == 0 ? "true" : "false") + "</IsKey><CheckForEmpty>true</CheckForEmpty></FID>")) + "</ReportHub>"));
			Assert.Equal(rows, RunReport(report, m_cm)["Button Placeholders"]);
		}

		// Extension Usage: the extensions of the tables the config has, each with the object using it.
		[Fact]
		public void ExtensionUsageReportListsEachTablesExtensions()
		{
			WriteForm(Path.Combine(m_cm, "station.tbl"), new object[] { EXTENSION, "1000", NAME, "Anne" });
			WriteForm(Path.Combine(m_cm, "hunt-group.tbl"), new object[] { GROUP, "5", GROUP_NAME, "Sales", GROUP_EXTENSION, "4000" });
			WriteForm(Path.Combine(m_cm, "vdn.tbl"), new object[] { VDN, "6000", VDN_NAME, "Sales VDN" });

			List<string[]> rows = RunReport("Extension Usage Report", m_cm)["Extension Usage"];

			Assert.Equal(new[] { "4000 Hunt Group Sales", "1000 Station Anne", "6000 VDN Sales VDN" }, rows.Skip(1).Select(r => string.Join(" ", r.Skip(2))));
		}

		// Multi Grid: the tables chosen in the grid dialog, a sheet each with the fields as columns
		// (titled by FID, as the PVN stand-in knows no grids; unsorted), after a cover page.
		[Fact]
		public void MultiGridReportWritesChosenTables()
		{
			WriteForm(Path.Combine(m_cm, "station.tbl"), new object[] { EXTENSION, "1001", NAME, "Bob" }, new object[] { EXTENSION, "1000", NAME, "Anne" });
			WriteForm(Path.Combine(m_cm, "vdn.tbl"), new object[] { VDN, "6000" });

			Dictionary<string, List<string[]>> book = RunReport("Multi Grid Report", m_cm, Once(dialog =>
			{
				if (dialog is GridSelectForm)
				{
					Field<Button>(dialog, "m_buttonAllToSelected").PerformClick();
					Field<Button>(dialog, "m_buttonOk").PerformClick();
				}
			}));

			Assert.Equal(new[] { "details", "station", "vdn" }, book.Keys.OrderBy(k => k));
			Assert.Equal(new[] { "8005ff00", "8003ff00" }, book["station"][0]);
			Assert.Equal(new[] { "1000 Anne", "1001 Bob" }, book["station"].Skip(1).Select(r => string.Join(" ", r)).OrderBy(r => r));
			Assert.Equal(new[] { "Report Name:", "Multi Grid Report" }, book["details"][0]);
		}

		// CS1K Dial Plan: the feature, trunk, attendant, AAR, UDP and ARS codes on their sheets and,
		// with the DNs, in the dial plan analysis, codes of one length and type folded into their
		// common prefix and sorted by dialed string.
		[Fact]
		public void CS1KDialPlanReportCollectsTheDialPlan()
		{
			string cs1k = Config("Lab.prj\\Cs1k.csi\\Cfg.cfg");
			WriteForm(Path.Combine(cs1k, "cs ffc.tbl"), new object[] { F1, "CFWA", F2, "CFWA 72" }, new object[] { F1, "RGAA", F2, "RGAA 73" }, new object[] { F1, "SPRE" });
			WriteForm(Path.Combine(cs1k, "cs esn.tbl"), new object[] { F1, "9", F2, "8" });
			WriteForm(Path.Combine(cs1k, "cs dnb.tbl"), new object[] { F1, "4000", F2, "SL1" }, new object[] { F1, "4001", F2, "SL1" },
				new object[] { F1, "4100", F2, "ACD", F4, "Sales Q" }, new object[] { F1, "5000", F2, "500" });
			WriteForm(Path.Combine(cs1k, "cs rdb.tbl"), new object[] { F1, "5", F3, "COT", F4, "81" }, new object[] { F1, "6", F3, "TIE", F4, "82" });
			WriteForm(Path.Combine(cs1k, "cs cdb.tbl"), new object[] { CUST, "0", F1, "0" });
			WriteForm(Path.Combine(cs1k, "cs loc.tbl"), new object[] { F1, "343", F2, "10" }, new object[] { F1, "344", F2, "11" });
			WriteForm(Path.Combine(cs1k, "cs npa.tbl"), new object[] { F1, "613", F2, "20" });
			WriteForm(Path.Combine(cs1k, "cs spn.tbl"), new object[] { F1, "911", F2, "30" });

			Dictionary<string, List<string[]>> book = RunReport("CS1K - Dial Plan Report", cs1k);

			Assert.Equal(new[] { "CFWA 72  9 8", "RGAA 73" }, book["Feature Access Codes"].Skip(1).Select(r => string.Join(" ", r)));
			Assert.Equal(new[] { "4100", "Sales Q", "ACD" }, book["Hunt Group Extensions"].Last());
			Assert.Equal(new[] { "5 81 COT", "6 82 TIE" }, book["Trunk Group Access Codes"].Skip(1).Select(r => string.Join(" ", r)));
			Assert.Equal("0", Cell(book["Attendant Console"], 2, 7));
			Assert.Equal(new[] { "343 10", "344 11" }, book["AAR Analysis"].Skip(1).Select(r => string.Join(" ", r)));
			Assert.Equal(new[] { "613", "20", "911", "30" }, new[] { Cell(book["ARS Analysis"], 2, 1), Cell(book["ARS Analysis"], 2, 2), Cell(book["ARS Analysis"], 2, 13), Cell(book["ARS Analysis"], 2, 14) });
			Assert.Equal(new[] { "0 1 attd", "4 4 ext", "5 4 ext", "7 2 FAC", "8 1 FAC", "8 2 DAC", "9 1 FAC", "343 3 UDP", "344 3 UDP" },
				book["DialPlan Analysis"].Skip(1).Select(r => string.Join(" ", r.Skip(1))).OrderBy(r => int.Parse(r.Split(' ')[0])).ThenBy(r => r));
			Assert.Equal("0", Cell(book["DialPlan Analysis"], 2, 2));
		}

		// CS1K Routes And Trunking: route list entries as route patterns with their digit
		// manipulation, routes as trunk groups, trunk TNs as members and incoming digit conversions
		// as incoming call handling of the routes that use them.
		[Fact]
		public void CS1KRoutesAndTrunkingReportMapsRoutes()
		{
			string cs1k = Config("Lab.prj\\Cs1k.csi\\Cfg.cfg");
			WriteForm(Path.Combine(cs1k, "cs rlb.tbl"), new object[] { F1, "10", F2, "0", F3, "6", F4, "0", F5, "1" }, new object[] { F1, "10", F2, "1", F3, "5", F4, "1" },
				new object[] { F1, "2", F2, "0", F3, "5", F4, "0", F5, "2" });
			WriteForm(Path.Combine(cs1k, "cs dgt.tbl"), new object[] { F1, "1", F2, "3", F4, "613" });
			WriteForm(Path.Combine(cs1k, "cs rdb.tbl"), new object[] { F1, "5", F2, "PSTN", F3, "COT", F4, "81", 0xBCFF00, "1" },
				new object[] { F1, "6", F2, "TIE", F3, "TIE", F4, "82", 0xBDFF00, "1" });
			WriteForm(Path.Combine(cs1k, "cs tnb.tbl"), new object[] { TN, "061 0 00 01", RTMB, "6 1" }, new object[] { TN, "061 0 00 02", RTMB, "6 2" }, new object[] { TN, "004 0 00 00", TN_TYPE, "500" });
			WriteForm(Path.Combine(cs1k, "cs idc.tbl"), new object[] { F1, "1", F2, "3000", F3, "4000" }, new object[] { F1, "1", F2, "3001", F3, "0*1" });

			Dictionary<string, List<string[]>> book = RunReport("CS1K- Routes And Trunking Report", cs1k);

			Assert.Equal(new[] { "10 5 1  ", "10 6 0 3 613", "2 5 0  " }, book["Route Pattern"].Skip(1).Select(r => string.Join(" ", r.Concat(new[] { "", "" }).Take(5))));
			Assert.Equal(new[] { "5 PSTN co 81 1", "6 TIE tie 82" }, book["Trunk Group"].Skip(1).Select(r => string.Join(" ", r)));
			Assert.Equal(new[] { "6 1 061 0 00 01", "6 2 061 0 00 02" }, book["Trunk Group Members"].Skip(1).Select(r => string.Join(" ", r)));
			Assert.Equal(new[] { "5, 6", "public-ntwrk", "4", "3000", "4", "4000" }, book["Incoming Call Handling TTG"][1]);
			Assert.Equal("0*Digit conversion controlled by Attendant console 'Night Key'", book["Incoming Call Handling TTG"][2][5]);
		}

		// CS1K End Points and EndPoint Keys: the sets by kind (analog, digital, IP with its
		// registration, phantom), their DNs, caller IDs (cs clid), FRLs (cs nctl, none for an NCOS
		// it lacks) and classes of restriction, the dummy ACD queues, the names and the public
		// numbering; the keys a column each.
		[Fact]
		public void CS1KEndPointReportsMapSetsAndKeys()
		{
			string cs1k = Config("Lab.prj\\Cs1k.csi\\Cfg.cfg");
			WriteForm(Path.Combine(cs1k, "cs tnb.tbl"),
				new object[] { TN, "004 0 00 00", TN_TYPE, "500", DES, "LOBBY", DN, "4000 0 MARP", CLS, "UNR FBD", NCOS, "1", TGAR, "0" },
				new object[] { TN, "004 0 01 00", TN_TYPE, "3904", DES, "ANN", KEYS, "1", KEY0, "SCR 4001 0 MARP", KEY0 + 1, "SCN 4002 0 ", CLS, "CTD FBD", NCOS, "2", TGAR, "1" },
				new object[] { TN, "096 0 01 00", TN_TYPE, "1140", DES, "BOB", KEY0, "SCR 4003 1 MARP", CLS, "UNR FBD", NCOS, "1", TGAR, "0" },
				new object[] { TN, "008 0 00 00", TN_TYPE, "500", DES, "PHANTOM1", DN, "4004 0", CLS, "UNR", NCOS, "1" });
			WriteForm(Path.Combine(cs1k, "cs nctl.tbl"), new object[] { F1, "1", F3, "3" }, new object[] { F1, "2", F3, "5" });
			WriteForm(Path.Combine(cs1k, "cs clid.tbl"), new object[] { 0x80FF11, "0", 0x80FF12, "613555", 0x80FF17, "YES", 0x80FF18, "4" }, new object[] { 0x80FF11, "1", 0x80FF12, "613666", 0x80FF17, "NO" });
			WriteForm(Path.Combine(cs1k, "cs status iset.tbl"), new object[] { 0x13FD00, "096-0-01-00", 0x14FD00, "18-00:11:22", 0x12FD00, "REG", 0x18FD00, "5" });
			WriteForm(Path.Combine(cs1k, "cs supl.tbl"), new object[] { 0x20FF00, "004" }, new object[] { 0x20FF00, "008", 0x20FF09, "PHANTOM" });
			WriteForm(Path.Combine(cs1k, "cs dnb.tbl"), new object[] { F1, "4000", F4, "SMITH,ANNE", F5, "LAST,FIRST" });
			WriteForm(Path.Combine(cs1k, "cs acd.tbl"), new object[] { F1, "5000", F2, "1", F4, "Night Q" }, new object[] { F1, "5001", F2, "20", F4, "Sales Q" });

			Dictionary<string, List<string[]>> book = RunReport("CS1K - End Points Report", cs1k);

			Assert.Equal(new[] { "0 3 none none  0 UNR 1 3", "1 5 none none  1 CTD 2 5" }, book["Class of Restriction"].Skip(1).Select(r => string.Join(" ", r)));
			Assert.Equal(new[] { "004 0 00 00 0", "004 0 01 00 1", "096 0 01 00 0" }, book["COR for NMT"].Skip(1).Select(r => string.Join(" ", r)));
			Assert.Equal(new[] { "004 0 00 00", "500", "LOBBY", "4000", "0", "6135554000", "UNR", "1", "3", "0", "0" }, book["Analog"].Skip(1).Single());
			Assert.Equal(new[] { "004 0 01 00", "3904", "ANN", "4001 | 4002", "0", "6135554001 | 6135554002", "CTD", "2", "5", "1", "1" }, book["Digital"].Skip(1).Single());
			Assert.Equal(new[] { "096 0 01 00", "1140", "BOB", "4003", "1", "613666", "UNR", "1", "3", "0", "0", "18-00:11:22", "REG", "5" }, book["IP"].Skip(1).Single());
			Assert.Equal(new[] { "008 0 00 00", "500", "PHANTOM1", "4004 0", "UNR", "1" }, book["Phantom Virtuals"].Skip(1).Single());
			Assert.Equal(new[] { "5000", "Night Q" }, book["Dummy ACD Queues"].Skip(1).Single());
			Assert.Equal(new[] { "4000", "ANNE", "SMITH", "LAST,FIRST" }, book["Directory Numbers and Names"].Skip(1).Single());
			Assert.Equal(new[] { "0 613555 10", "1 613666 6" }, book["Public-Unknown-Numbering"].Skip(1).Select(r => string.Join(" ", r)));

			book = RunReport("CS1K - EndPoint Keys Report", cs1k);

			Assert.Equal(new[] { "004 0 00 00", "500", "LOBBY", "4000", "UNR FBD", "1", "0" }, book["Analog"].Skip(1).Single());
			Assert.Equal(new[] { "004 0 01 00", "3904", "ANN", "1", "SCR 4001 0 MARP", "SCN 4002 0" }, book["Digital"].Skip(1).Single());
			Assert.Equal(new[] { "096 0 01 00", "1140", "BOB", "", "SCR 4003 1 MARP" }, book["IP"].Skip(1).Single());

			CsnctlTable nctl = new CsnctlTable(cs1k);
			nctl.LoadData(null, 0);
			Assert.Equal(new[] { "3", "5", "" }, new[] { "1", "2", "9" }.Select(nctl.GetFRL));
			nctl.Close();
		}

		// Details: the report's name (also the file's), customer and note go on its details sheet.
		[Fact]
		public void DetailsNameCustomerAndNoteGoOnReport()
		{
			WriteForm(Path.Combine(m_cm, "station.tbl"), new object[] { EXTENSION, "1000", NAME, "Anne", TYPE, "9608" });

			Dictionary<string, List<string[]>> book = RunReport("Station Buttons Report", m_cm, before: form => Dialogs.Run(() => Field<Button>(form, "mButtonDetails").PerformClick(), Once(dialog =>
			{
				Field<TextBox>(dialog, "m_textBoxName").Text = "Lab Buttons";
				Field<TextBox>(dialog, "m_textBoxCustomer").Text = "Acme";
				Field<TextBox>(dialog, "m_textBoxNote").Text = "Before the move";
				Field<Button>(dialog, "m_buttonOk").PerformClick();
			})));

			Assert.Single(Directory.GetFiles(m_cm, "Lab Buttons 2*.xls"));
			Assert.Equal(new[] { "Lab Buttons", "Acme", "Before the move" }, new[] { 1, 3, 4 }.Select(r => Cell(book["details"], r, 2)));
		}

		// Help (the button, F1) of each window: the help file is not in the tree, so it says where it looked.
		[Fact]
		public void HelpSaysWhereItLookedForHelpFile()
		{
			Config config = new Config();
			Form[] forms = { new ReportHubMainForm(), new GridSelectForm(new DetailsData(), config, null), new DetailsForm(new DetailsData(), config),
				new AcomtDetailsForm(new DetailsData(), config), new ProcessingForm(null, config) };

			List<string> messages = Dialogs.Run(() => { foreach (Form form in forms) Call(form, "DisplayHelp"); });

			string message = string.Format("The Report Hub help file '{0}' cannot be found!", Path.Combine(BaseConfig.pvBinPath, "ReportHub.chm"));
			Assert.Equal(Enumerable.Repeat(message, 5), messages);
		}

		// ACOMT Users Helper (behind the "ACO Migration Tool" licence, which the stand-in refuses, so
		// not offered by the form): its details ask for the domain first; each station becomes a queue
		// of what its coverage path reaches first (an answer group's members, an extension), each hunt
		// group a queue of its members; the answer groups nothing uses are listed.
		[Fact]
		public void AcomtUsersHelperReportMapsCoverageToQueues()
		{
			WriteForm(Path.Combine(m_cm, "station.tbl"), new object[] { EXTENSION, "1000", NAME, "Anne", unchecked((int)0x8007FF00), "1" }, new object[] { EXTENSION, "1001", NAME, "Bob", unchecked((int)0x8007FF00), "2" });
			WriteForm(Path.Combine(m_cm, "coverage path.tbl"), new object[] { 0x18FF00, "1", 0x21FF00, "c1" }, new object[] { 0x18FF00, "2", 0x21FF00, "1000" });
			WriteForm(Path.Combine(m_cm, "coverage answer-group.tbl"), new object[] { 0x17FF00, "1", GROUP_NAME, "Sales CAG", 0x2FF01, "1000", 0x2FF02, "1001" },
				new object[] { 0x17FF00, "2", GROUP_NAME, "Unused", 0x2FF01, "1002" });
			WriteForm(Path.Combine(m_cm, "hunt-group.tbl"), new object[] { GROUP, "5", GROUP_NAME, "Support", GROUP_EXTENSION, "4000", 0x12FF00, "circ", 0x2FF01, "1000", 0x2FF02, "1001" });
			Assert.DoesNotContain(DetailsData.ACOMT_USER_HELPER_REPORT, NewForm(DetailsData.MULTI_GRID_REPORT).Controls.Find("mComboBoxReport", true).Cast<ComboBox>().Single().Items.Cast<string>());
			ReportHubAdapter adapter = new ReportHubAdapter(Path.Combine(Galdevia.ProVision.ReportHub.Model.Config.DataPath, "ReportHub"), true);
			DetailsData details = new DetailsData { ReportType = DetailsData.ACOMT_USER_HELPER_REPORT, ReportName = DetailsData.ACOMT_USER_HELPER_REPORT, Config = "Lab.prj\\Cm.swi\\Cfg.cfg" };
			ReportRunner runner = (ReportRunner)Activator.CreateInstance(typeof(ReportRunner).Assembly.GetType("Galdevia.ProVision.ReportHub.AcomtUsersReportRunner"), details, new Config(), adapter);

			List<string> messages = Dialogs.Run(() =>
			{
				Assert.False(runner.CanRun());
				Assert.True(runner.MakeItRun());
				runner.RunReport();
			}, Once(dialog =>
			{
				if (dialog is AcomtDetailsForm)
				{
					Field<TextBox>(dialog, "m_textBoxDomain").Text = "example.com";
					Field<TextBox>(dialog, "m_textBoxName").Text = "Lab Users";
					Field<Button>(dialog, "m_buttonOk").PerformClick();
				}
			}));

			string file = Directory.GetFiles(m_cm, "Lab Users 2*.xls").Single();
			Assert.Contains("Excel report \"" + Path.GetFileName(file) + "\" created in Lab\\Cm\\Cfg config.", messages);
			Dictionary<string, List<string[]>> book = Workbook(file);
			Assert.Equal(new[] { "Anne/Sales CAG 1000   Anne 1000,1001", "Bob/Anne 1001   Bob 1000", "Support 4000   ??? 1000,1001    Rotating" }, book["Users"].Skip(1).Select(r => string.Join(" ", r)));
			Assert.Equal(new[] { "2", "Unused", "1002" }, book["Unused Answer Groups"][1]);
			Assert.Equal("example.com", details.GetAttribute("Domain"));
		}

		// MIMETO: the site file the Cloud Configuration Parser wrote in the project
		// (<project>_<time>.txt) is chosen in the tree; each agent matched to a station on its
		// login ID is a row of the MIMETO sheet, saved in the project folder.
		[Fact]
		public void MimetoReportMatchesAgentsToStations()
		{
			File.WriteAllText(Path.Combine(m_root, "Lab.prj", "Lab_1700000000.txt"), "{\"agencyName\":\"Lab\",\"SmgrUserCommProfile\":\"sm1,sm2,1,2,Berlin,ep,pr,y,example.com\"," +
				"\"agentIds\":[{\"loginId\":\"3000\",\"level1\":\"1\"}],\"stationData\":[{\"name\":\"Smith,Anne\",\"email\":\"anne@example.com\",\"phoneNumber\":\"5551000\",\"password\":\"1234\"," +
				"\"mimetoData\":{\"groupName\":\"Sales\",\"template\":\"T1\",\"profile\":\"P1\",\"contactType\":\"Agent\",\"loginId\":\"3000\"}},{\"name\":\"Jones,Bob\",\"mimetoData\":{\"loginId\":\"3999\"}}]}");
			ReportHubMainForm form = NewForm(DetailsData.MIMETO_REPORT);
			TreeView tree = Field<TreeView>(form, "m_treeViewConfigs");
			TreeNode site = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Lab").Nodes.Cast<TreeNode>().Single();
			tree.SelectedNode = site.Parent;
			Assert.False(Field<Button>(form, "mButtonOK").Enabled);
			tree.SelectedNode = site;

			Ok(form);

			List<string[]> rows = Workbook(Directory.GetFiles(Path.Combine(m_root, "Lab.prj"), "MIMETO Report 2*.xls").Single())["MIMETO Spreadsheet Report"];
			Assert.Equal("Lab_1700000000.txt", site.Text);
			Assert.Equal(new[] { "Anne", "Smith", "3000", "Sales", "T1", "anne", "example.com", "anne", "<default-password>", "Agent", "dummy skill for Observers", "1", "P1", "5551000", "5551000@example.com", "1234", "+15551000", "5551000" },
				new[] { 1, 2, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 18, 78, 107, 108, 109, 121 }.Select(c => Cell(rows, 2, c)));
			Assert.Equal(2, rows.Count(r => r.Any(c => c.Length > 0)));
		}

		// IPO Config Report for ACO, its files chosen with Browse (kept for the next run): the
		// users with office and phone type, porting, the hunt groups as call queues and the auto
		// attendants as IVRs, saved beside the CSV.
		[Fact]
		public void IpoConfigReportForAcoListsUsersQueuesAndIvrs()
		{
			string csv = Ipo(), phones = Phones();
			Dictionary<string, List<string[]>> book = RunIpo(DetailsData.IPO_Config_REPORT, csv, phones, null);

			Assert.Equal(new[] { "201", "Anne", "Smith", "anne@acme.com", "Berlin", "J179" }, new[] { 1, 2, 3, 4, 19, 23 }.Select(c => Cell(book["User List"], 2, c)));
			Assert.Equal(new[] { "202", "Bob", "Jones", "", "Paris", "" }, new[] { 1, 2, 3, 4, 19, 23 }.Select(c => Cell(book["User List"], 3, c)));
			Assert.Equal(new[] { "5551000", "", "Sales", "Main Menu" }, book["Porting"][1]);
			Assert.Equal(new[] { "Sales", "300", "5551000", "201, 202", "Sequential", "10", "sales@acme.com" }, new[] { 1, 2, 4, 6, 13, 14, 18 }.Select(c => Cell(book["Call Queues"], 3, c)));
			Assert.Equal(new[] { "Main Menu", "300, 301, , ", "", "Welcome, Hours, , " }, book["IVRs"][1]);
			Assert.Equal(new[] { csv, phones }, new[] { "Csv_File_Location", "SipPhone_File_Location" }.Select(v => BaseConfig.PVRegKey.OpenSubKey("ReportHub").GetValue(v)));
		}

		// OneCloud Private Label: the users with login, package, mapped e-mail domain, passwords,
		// extension prefix, phone and location; users without extension in the event log; the
		// import CSV beside the export.
		[Fact]
		public void IpoOneCloudPrivateLabelReportMapsUsers()
		{
			string mapping = Mapping();
			Dictionary<string, List<string[]>> book = RunIpo(DetailsData.IPO_CONFIG_REPORT_AURA_ATHENA, Ipo(), Phones(), mapping);

			List<string[]> users = book["Sheet1"].Where(r => r.Length > 1).ToList();
			Assert.Equal(new[] { "Sales", "anne", "Anne", "Smith", "Pro", "anne@acme.example", "Secret1", "1111", "", "", "", "9201", "", "", "", "J179", "", "Berlin" }, users[1]);
			Assert.Equal(new[] { "Sales", "bob", "Bob", "Jones", "Pro", "bob@acme.example" }, users[2].Take(6));
			Assert.Equal(new[] { "Warning!", "Extension value not found for user \"NoExt\"" }, book["Event Logs"][1]);
			Assert.Single(Directory.GetFiles(Path.Combine(m_root, "ipo"), "Spaces Import for Contoso *.csv"));
			Assert.Equal(mapping, BaseConfig.PVRegKey.OpenSubKey("ReportHub").GetValue("Mapping_File_Location"));
		}

		// OCPL Hunt Group Creation and Create Member: the hunt groups (ring mode, extension with the
		// mapped prefix) and their members as OCPL rows.
		[Fact]
		public void IpoHuntGroupReportsListGroupsAndMembers()
		{
			string csv = Ipo(), mapping = Mapping();
			List<string[]> groups = RunIpo(DetailsData.IPO_CONFIG_REPORT_HUNTGROUP_CREATION, csv, null, mapping)["Kurmi_export_Create_HG"];
			Assert.Equal(new[] { "/Root", "", "Circular", "(None)", "Sales", "90300", "0300", "(None)", "Immediate", "(None)", "(None)" }, groups.Last());

			List<string[]> members = RunIpo(DetailsData.IPO_CONFIG_REPORT_HUNTGROUP_CREATE_MEMBER, csv, null, mapping)["Kurmi_export_Service_creation_2"];
			Assert.Equal(new[] { "coreuser  anne     90300  Immediate (None) (None)", "coreuser  bob     90300  Immediate (None) (None)" }, members.Where(r => r.Length > 1).Select(r => string.Join(" ", r)));
		}

		// AEC-PL: the users with the mapping file's org unit, bundle, user group and duplicates, a
		// user without extension as a warning in the event log.
		[Fact]
		public void IpoAecPlReportMapsUsers()
		{
			Dictionary<string, List<string[]>> book = RunIpo(DetailsData.IPO_CONFIG_REPORT_AEC_PL, Ipo(), Phones(), Mapping());

			Assert.Equal(new[] { "anne", "Anne", "Smith", "anne@acme.com", "OU1", "Berlin", "B1", "RUG", "3000", "", "1000", "201", "yes", "yes", "no" }, book["UserAECPL"][1]);
			Assert.Equal(new[] { "Warning!", "Extension value not found for user \"No Ext\"" }, book["Event Logs"][1]);
		}

		// An export without a section's start line cannot be read: the run stops with the message
		// that names the section, and no workbook is left.
		[Fact]
		public void IpoCsvWithoutInfoStartIsRefused()
		{
			string csv = Ipo("User_Info");
			ReportHubMainForm form = NewForm(DetailsData.IPO_Config_REPORT);
			Field<TextBox>(form, "m_textBoxFile").Text = csv;

			Assert.Contains("Report generation aborted.\n\nMissing 'User_Info' Data in File! Please select a valid CSV file...", Ok(form));
			Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(csv), "*.xls*"));
		}

		// A table another program holds open cannot be read: the run stops and says so.
		[Fact]
		public void LockedTableStopsReport()
		{
			WriteForm(Path.Combine(m_cm, "variables.tbl"), new object[] { 0x7001FF01, "A" });
			PVN.Table held = new PVN.TableClass();
			Assert.True(held.Open("variables", Path.Combine(m_cm, "variables.tbl")));
			ReportHubMainForm form = NewForm(DetailsData.VECTOR_VARIABLES_REPORT);
			WindowHelper.SelectTreeNode(Field<TreeView>(form, "m_treeViewConfigs"), "Lab", "Cm", "Cfg");
			try
			{
				Assert.Contains("Report generation aborted.\n\nCannot open variables table. Check that table is not open by ProVision or another application.", Ok(form));
			}
			finally
			{
				held.Close();
			}
			Assert.Empty(Directory.GetFiles(m_cm, "*.xls"));
		}

		// Any other report goes through the generic runner: the definition's display rows, a multi
		// instance field a row per filled instance, a missing optional table a warning.
		[Fact]
		public void OtherReportRunsGenericRunner()
		{
			string report = "Hunt Group Members Report", data = Install();
			File.WriteAllText(Path.Combine(data, report + ".xml"), "<ReportHub><Report><Name>" + report + "</Name><Description>Members</Description><TemplateFile>Members.xls</TemplateFile>" +
				"<DeviceType>.swi</DeviceType><NameCell>B1</NameCell><NameWorkSheet>details</NameWorkSheet><DateTimeCell/><CustomerCell/><NoteCell/><Tables1stCell/><TablesModified1stCell/>" +
				"<ProjectCell/><DeviceCell/><ConfigCell/></Report>" +
				"<Table><ReportName>" + report + "</ReportName><Name>hunt-group</Name><SortType>Numeric</SortType><SortFID>0011FF00</SortFID></Table>" +
				"<Table><ReportName>" + report + "</ReportName><Name>coverage path</Name><Optional>TRUE</Optional></Table>" +
				"<WorkSheet><ReportName>" + report + "</ReportName><Name>Members</Name></WorkSheet><WorkSheet><ReportName>" + report + "</ReportName><Name>details</Name></WorkSheet>" +
				"<Display><ReportName>" + report + "</ReportName><WorkSheetName>Members</WorkSheetName><TableName>hunt-group</TableName><FIDs>0011FF00,0002FF01</FIDs><MultiFIDs>true</MultiFIDs><Cell>A2</Cell></Display>" +
				"<FID><ReportName>" + report + "</ReportName><WorkSheetName>Members</WorkSheetName><TableName>hunt-group</TableName><DisplayFID>0011FF00</DisplayFID><DataFIDs>0011FF00</DataFIDs><DataInstances>1</DataInstances><IsKey>true</IsKey><CheckForEmpty>false</CheckForEmpty></FID>" +
				"<FID><ReportName>" + report + "</ReportName><WorkSheetName>Members</WorkSheetName><TableName>hunt-group</TableName><DisplayFID>0002FF01</DisplayFID><DataFIDs>0002FF01</DataFIDs><DataInstances>3</DataInstances><IsKey>false</IsKey><CheckForEmpty>true</CheckForEmpty></FID></ReportHub>");
			File.WriteAllText(Path.Combine(data, "Members.xls"), "[Sheet] Members\nGroup\tMember\n[Sheet] details\n");
			WriteForm(Path.Combine(m_cm, "hunt-group.tbl"), new object[] { GROUP, "6", 0x2FF01, "1002" }, new object[] { GROUP, "5", 0x2FF01, "1000", 0x2FF03, "1001" });

			Dictionary<string, List<string[]>> book = RunReport(report, m_cm, check: messages => Assert.Contains("Report generated with warning(s).\n\nTable coverage path does not exist.", messages));

			Assert.Equal(new[] { "5 1000", "5 1001", "6 1002" }, book["Members"].Skip(1).Select(r => string.Join(" ", r)));
			Assert.Equal(report, Cell(book["details"], 1, 2));
		}

		// An IPO configuration export: its sections, a header line and rows of comma fields (field i as given).
		private string Ipo(params string[] without)
		{
			var sections = new Dictionary<string, object[][]>
			{
				{ "System_Info", new[] { new object[] { 0, "Acme IPO" } } },
				{ "User_Info", new[] { new object[] { 0, "anne", 3, "Anne Smith", 4, "201", 26, "anne@acme.com", 102, "5550201" }, new object[] { 0, "bob", 3, "Bob Jones", 4, "202" }, new object[] { 0, "NoExt", 3, "No Ext" } } },
				{ "Extension_Info", new[] { new object[] { 1, "201", 61, "1" }, new object[] { 1, "202", 61, "2" } } },
				{ "Location_Info", new[] { new object[] { 1, "Berlin", 2, "1", 3, "DE", 9, "Europe/Berlin" }, new object[] { 1, "Paris", 2, "2" } } },
				{ "IncallRoute_Info", new[] { new object[] { 2, "5551000", 5, "Sales", 18, "Main Menu" } } },
				{ "HuntGroup_Info", new[] { new object[] { 0, "Sales", 2, "0300", 3, "10", 4, "201|202|", 9, "RingHunt", 17, "sales@acme.com", 48, "sales-sip" } } },
				{ "AutoAttendant_Info", new[] { new object[] { 0, "Main Menu", 12, "Welcome", 13, "300", 14, "Hours", 15, "301" } } },
			};
			var lines = new List<string>();
			foreach (var section in sections.Where(x => !without.Contains(x.Key)))
			{
				lines.Add(section.Key + "_Start");
				lines.Add(string.Join(",", Enumerable.Range(0, 110).Select(i => "H" + i)));
				foreach (object[] row in section.Value)
				{
					string[] fields = Enumerable.Repeat("", 110).ToArray();
					for (int i = 0; i < row.Length; i += 2)
						fields[(int)row[i]] = (string)row[i + 1];
					lines.Add(string.Join(",", fields));
				}
				lines.Add(section.Key + "_End");
			}
			return Write("config.csv", lines);
		}

		// SIP phone registrations: a header line, then extension (1), phone type (3), "MAC firmware" (9).
		private string Phones()
		{
			return Write("phones.txt", new[] { "Name,Extension,IP,Type,x,x,x,x,x,Firmware", "Anne,201,10.0.0.5,J179 IP Phone,,,,,,AA:BB:CC:DD:EE:FF 4.0.1.1" });
		}

		private string Mapping()
		{
			return Write("mapping.txt", new[] { "# mapping", "Email Domain: acme.example", "Extension Prefix: 9", "Package: Pro", "Bundle: B1", "Department: Sales", "Org Unit: OU1",
				"Phone Password: 1111", "Portal Password: Secret1", "Report User Group: RUG", "Is DID required: yes", "Is Voice Mail required: yes", "Is CMS Supervisor required: no",
				"Agent To Dup: 3000", "Station User ID To Dup: 1000" });
		}

		private string Write(string name, IEnumerable<string> lines)
		{
			string file = Path.Combine(m_root, "ipo", name);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllLines(file, lines);
			return file;
		}

		// Runs the IPO report on the files, chosen with the Browse buttons; the workbook saved beside the CSV.
		private Dictionary<string, List<string[]>> RunIpo(string report, string csv, string phones, string mapping)
		{
			ReportHubMainForm form = NewForm(report);
			Browse(form, "m_buttonBrowse", csv);
			if (phones != null)
				Browse(form, "m_buttonBrowsePhoneFile", phones);
			if (mapping != null)
				Browse(form, "m_buttonBrowseMappingFile", mapping);
			List<string> messages = Ok(form);
			string file = Directory.GetFiles(Path.GetDirectoryName(csv), report + " 2*.xls*").Single();
			Assert.Contains(messages, m => m.StartsWith("Excel report \"" + Path.GetFileName(file) + "\" created in "));
			return Workbook(file);
		}

		// Mono's file dialog opens in the folder it used last and hangs when that is gone (a test's
		// folder deleted): it is pointed at the file's folder first.
		private static void Browse(ReportHubMainForm form, string button, string file)
		{
			typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("SetValue").Invoke(null, new object[] { "FileDialog", "LastFolder", Path.GetDirectoryName(file) });
			Dialogs.Run(() => Field<Button>(form, button).PerformClick(), Once(dialog => Dialogs.ChooseFile(dialog, file)));
		}

		// Runs the report from the main form on the config (a full path) and returns the saved
		// workbook, its sheets' rows by name; before runs on the form once report and config are chosen.
		private Dictionary<string, List<string[]>> RunReport(string report, string config, Action<Form> answer = null, Action<ReportHubMainForm> before = null, Action<List<string>> check = null)
		{
			ReportHubMainForm form = NewForm(report);
			string[] path = config.Substring(m_root.Length + 1).Split('/');
			WindowHelper.SelectTreeNode(Field<TreeView>(form, "m_treeViewConfigs"), Path.GetFileNameWithoutExtension(path[0]), Path.GetFileNameWithoutExtension(path[1]), Path.GetFileNameWithoutExtension(path[2]));
			before?.Invoke(form);
			string[] files = Directory.GetFiles(config);
			List<string> messages = Ok(form, answer);
			check?.Invoke(messages);
			string file = Directory.GetFiles(config).Except(files).Single();
			Assert.Contains(string.Format("Excel report \"{0}\" created in Lab\\{1}\\Cfg config.", Path.GetFileName(file), Path.GetFileNameWithoutExtension(path[1])), messages);
			return Workbook(file);
		}

		// The main form as Main creates it (behind the licence check), shown with the report chosen.
		private static ReportHubMainForm NewForm(string report)
		{
			ReportHubMainForm form = new ReportHubMainForm();
			form.Show();
			Field<ComboBox>(form, "mComboBoxReport").SelectedItem = report;
			return form;
		}

		// Clicks OK (enabled by the choice made), answering the dialogs of the run; the messages shown.
		private static List<string> Ok(ReportHubMainForm form, Action<Form> answer = null)
		{
			Assert.True(Field<Button>(form, "mButtonOK").Enabled);
			List<string> messages = Dialogs.Run(() => Field<Button>(form, "mButtonOK").PerformClick(), answer);
			form.Close();
			return messages;
		}

		// Answers each dialog once, after the timer's tick (a message it shows is then answered too).
		private static Action<Form> Once(Action<Form> answer)
		{
			HashSet<Form> answered = new HashSet<Form>();
			return dialog =>
			{
				if (answered.Add(dialog))
					dialog.BeginInvoke((Action)(() => answer(dialog)));
			};
		}

		private static string Cell(List<string[]> rows, int row, int column)
		{
			return row <= rows.Count && column <= rows[row - 1].Length ? rows[row - 1][column - 1] : "";
		}

		// The report definitions folder of an install in the test folder, which the reports read from
		// here on (Dispose sets the install path back).
		private string Install()
		{
			string install = Path.Combine(m_root, "install"), data = Path.Combine(install, "Data", "ReportHub");
			Directory.CreateDirectory(data);
			BaseConfig.PVRegKey.SetValue("InstallPath", install);
			return data;
		}

		private string Config(string path)
		{
			string config = Path.Combine(m_root, path.Replace('\\', '/'));
			Directory.CreateDirectory(config);
			string device = Path.GetDirectoryName(config);
			File.WriteAllText(Path.Combine(device, Path.GetFileName(device) + ".hid"), "Type=" + (device.EndsWith(".csi") ? "CS 1000E" : "Communication Manager 8.1") + "\n");
			return config;
		}
	}
}
