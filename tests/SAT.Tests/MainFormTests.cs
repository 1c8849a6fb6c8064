/*
 * Drives the audit tool's main form through reflection. Each test writes config forms into a fresh
 * temporary projects folder and points the ProVision registry value ProjectsPath at it. It then
 * opens the form, calls its private handlers and reads its private grids and datasets, along with
 * the static report tables in CMTables. Handlers that show message boxes or dialogs run inside
 * Dialogs.Run, which returns the texts it saw and can pass each opened form to a callback. Most
 * tests must call NewProject before any step runs, because the topic and step grids come from the
 * loaded project.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.SAT.Data;
using Galdevia.ProVision.SAT.Model;
using Galdevia.ProVision.SAT.UI;
using Galdevia.ProVision.SAT.UI.Reports;
using Microsoft.Win32;
using ProVision.Tests;
using PVN;
using Xunit;
using Form = System.Windows.Forms.Form;

namespace SAT.Tests
{
	// The jobs of the Security Audit Tool's main form (behind the licence check), on ProVision configs
	// the test writes with the PVN stand-in: project Lab, switch Sw1, current config Cfg1 and an
	// initial config Cfg0. Cfg1's logins form holds alice, who never logged in and whose password never
	// expires (a risk for both login steps); Cfg0's holds alice and bob. No other form exists.
	public class MainFormTests : IDisposable
	{
		/// <summary>
		/// Topic and step names exactly as the grids show them; SelectTopic and SelectStep match on
		/// them with Single, so a misspelling throws instead of selecting nothing.
		/// </summary>
		private const string ADMIN = "Administrative Logins";
		private const string UNUSED_LOGINS = "Check for Unused Logins";

		/// <summary>
		/// xUnit makes a new instance per test, so each test gets its own folder tree, which
		/// Dispose deletes recursively.
		/// </summary>
		private readonly string m_root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		/// <summary>
		/// Field initializers run before the constructor body, so this is the value from before the
		/// test; null means there was none, and Dispose then deletes the value instead of restoring
		/// it.
		/// </summary>
		private readonly object m_projectsPath = BaseConfig.PVRegKey.GetValue("ProjectsPath");
		private readonly string m_config;
		private readonly SATUIMainForm m_form;

		public MainFormTests()
		{
			// The config folder nests as Lab.prj, Sw1.swi and Cfg1.cfg under this root, the names
			// NewProject picks in the dialog's tree.
			string projects = Path.Combine(m_root, "default.px");
			// Set before any file is written or the form is created, so everything that reads
			// ProjectsPath from here on sees the temporary folder.
			BaseConfig.PVRegKey.SetValue("ProjectsPath", projects);
			m_config = Path.Combine(projects, "Lab.prj", "Sw1.swi", "Cfg1.cfg");
			WriteLogins(m_config, "alice");
			// Cfg0 also holds bob, so a follow-up audit finds a login that the current config no
			// longer has.
			WriteLogins(Path.Combine(projects, "Lab.prj", "Sw1.swi", "Cfg0.cfg"), "alice", "bob");
			// Shown here so every test, including those that never load a project, acts on a live
			// form.
			m_form = new SATUIMainForm(new string[0], 0);
			m_form.Show();
		}

		public void Dispose()
		{
			// The form is closed before the registry value is restored and the folder is removed.
			m_form.Close();
			RegistryKey key = BaseConfig.PVRegKey;
			if (m_projectsPath == null)
			{
				// Passing false means no exception if the value is already gone.
				key.DeleteValue("ProjectsPath", false);
			}
			else
			{
				key.SetValue("ProjectsPath", m_projectsPath);
			}
			// Recursive, so report files the export tests write into the config folder go too.
			Directory.Delete(m_root, true);
		}

		// The logins form of a config (list logins: login name, user type, last login, password
		// expiry; field IDs 1 << 16 to 4 << 16).
		private static void WriteLogins(string config, params string[] logins)
		{
			// A config is a folder, and each form is a .tbl file inside it.
			Directory.CreateDirectory(config);
			// Every login gets the same three values, so each one is a risk for both login steps;
			// for example, "alice", "bob" gives two records.
			WriteTable(config, "list logins", logins.Select(login => new[] { login, "customer", "**Never logged in**", "never" }).ToArray());
		}

		// A form of a config, one record a row (field IDs 1 << 16 on).
		private static void WriteTable(string config, string form, params string[][] records)
		{
			Table table = new TableClass();
			// The assert fails the test at once if the table cannot be opened, rather than later
			// with an empty form.
			Assert.True(table.Open(form, Path.Combine(config, form + ".tbl")));
			foreach (string[] values in records)
			{
				TableRecord record = new TableRecordClass();
				for (int i = 0; i < values.Length; i++)
				{
					// Column i goes under field ID (i + 1) << 16, so the first three values land
					// at 65536, 131072 and 196608.
					record.Set((i + 1) << 16, values[i]);
				}
				table.Append(record);
			}
			table.Close();
		}

		[Fact]
		public void StartStopsAtLicenceMessage()
		{
			// Main is a non-public static member, so it is reached through reflection; without a
			// licence it shows one message and returns, and Dialogs.Run collects that message.
			MethodInfo main = typeof(SATUIMainForm).Assembly.GetType("Galdevia.ProVision.SAT.UI.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);

			string message = Dialogs.Run(() => main.Invoke(null, new object[] { new string[0] })).Single();

			Assert.Equal("SAT requires a current ProVision license!", message);
		}

		[Fact]
		public void NewProjectLoadsConfigAndRules()
		{
			// Single makes the test fail unless loading the project shows exactly one message box.
			string message = NewProject(false).Single();

			Assert.Contains("Make sure you have updated configuration data", message);
			// The loaded rule set gives 10 topic rows, while the steps grid shows the two steps of
			// the first topic.
			Assert.Equal(10, Field<DataGridView>("m_gridTopics").Rows.Count);
			Assert.Equal(new[] { UNUSED_LOGINS, "Check for Password Aging" }, StepNames());
			Assert.Equal("alice", CMTables.CMTableDataAdapter.CMLogins[0].LoginName);
			Assert.False(RuleExecution.Instance.ExecuteFollowupAudit);
			// The event log records the full config path, written with backslashes.
			Assert.Contains(Log("EventLog"), m => m.EndsWith("Lab.prj\\Sw1.swi\\Cfg1.cfg"));
		}

		// A risky record: the step's state is RiskIdentified, the executive summary and the step's
		// table get its rows, and the user is warned.
		[Fact]
		public void RunStepFindsRiskyLogin()
		{
			NewProject(false);

			List<string> messages = RunStep(ADMIN, UNUSED_LOGINS);

			Assert.Contains("completed with some security risks", messages.Single());
			Assert.Equal(SATSuccess.RiskIdentified.ToString(), CMTables.ReportData.StepRunState.Single().Success);
			Assert.Equal(new[] { "Category", ADMIN, "Step", UNUSED_LOGINS, "Failed Records", "Login: alice", "", "" },
				CMTables.ReportData.ExecutiveSummary.Rows.Cast<DataRow>().SelectMany(r => r.ItemArray.Cast<string>()));
			Assert.Equal("alice", CMTables.ReportData.UnusedLoginsStep.Rows[0][0]);
			// Column 0 of a step row holds its state as an int: 2 after a risk, 1 after an
			// override, and 0 when unchecked (see the tests below).
			Assert.Equal(2, Field<DataGridView>("m_gridSteps").Rows[0].Cells[0].Value);
			Assert.Contains(Log("AdministrativeLogins"), m => m == "Security risk identified!");
		}

		// A form the config lacks: the step has no records to check.
		[Fact]
		public void RunStepOnMissingFormGivesNoRecords()
		{
			NewProject(false);

			List<string> messages = RunStep("Remote Access", "Check if remote-access is enabled or disabled");

			Assert.Contains("No Records present in the selected config", messages.Single());
			Assert.Equal(SATSuccess.NoRecords.ToString(), CMTables.ReportData.StepRunState.Single().Success);
			Assert.Contains(Log("RemoteAccess"), m => m == "status remote-access table is empty.");
		}

		// Vector 1 collects and routes to 91..., vector 2 only routes to 91..., vector 3 only collects: the
		// report row lists them as both, collect only and route-to only.
		[Fact]
		public void VectorStepSortsCollectAndRouteToVectors()
		{
			// Written before NewProject, like all forms, so the project loads them with the
			// config.
			WriteTable(m_config, "system-parameters customer-options", new[] { "n", "y", "y" });
			// Each record holds vector, step, command and, for route-to, the number.
			WriteTable(m_config, "vector", new[] { "1", "1", "collect" }, new[] { "1", "2", "route-to", "9123" }, new[] { "2", "1", "route-to", "9155" }, new[] { "3", "1", "collect" });
			NewProject(false);

			RunStep("Additional Security Measures from SAT Report", "Check for Vectors with collect digits and route-to");

			Assert.Equal(new object[] { "1", "3", "2" }, CMTables.ReportData.VectorWithCOllectDigitsStep.Single().ItemArray);
		}

		// A used COR that the COR table lacks is passed over; COR 1, which overrides all, is reported.
		[Fact]
		public void RestrictionOverrideStepPassesOverUndefinedCor()
		{
			WriteTable(m_config, "cor", new[] { "1", "0", "outward", "Staff", "n", "n", "all" });
			// COR 9 is used but is not in the cor form, and COR 1 is both used and defined.
			WriteTable(m_config, "list usage cor", new[] { "9" }, new[] { "1" });
			NewProject(false);

			RunStep("Limit Calling Permissions", "Check Restriction Override settings in COR");

			Assert.Equal(new object[] { "1", "Staff", "all" }, CMTables.ReportData.RestrictionOverrideStep.Single().ItemArray);
		}

		// A follow-up audit also reads the initial config; what it found that the current config no
		// longer has goes to the step's ChangesMade table.
		[Fact]
		public void FollowUpAuditFillsChangesMade()
		{
			NewProject(true);

			RunStep(ADMIN, UNUSED_LOGINS);

			Assert.True(RuleExecution.Instance.ExecuteFollowupAudit);
			// The follow-up table is filled from the initial config, so it holds both logins; only
			// bob, who is gone from Cfg1, is a change made.
			Assert.Equal(new object[] { "alice", "bob" }, CMTables.ReportFollowupData.UnusedLoginsStep.Rows.Cast<DataRow>().Select(r => r[0]));
			Assert.Equal("bob", CMTables.ReportFollowupData.UnusedLoginsStepChangesMade.Single()[0]);
		}

		[Fact]
		public void RunAllRunsEveryStepOfTopic()
		{
			NewProject(false);
			SelectTopic(ADMIN);

			string message = Dialogs.Run(() => Call("m_mainAuditRunAll_Click")).Single();

			Assert.Contains("Audit for 'Administrative Logins' completed with some security risks", message);
			Assert.Equal(new[] { UNUSED_LOGINS, "Check for Password Aging" }, CMTables.ReportData.StepRunState.Select(s => s.Step));
			// The topic grid's state cell holds the string "1", unlike the int cells of the steps
			// grid, and Assert.Equal compares the types too.
			Assert.Equal("1", Field<DataGridView>("m_gridTopics").Rows[0].Cells[0].Value);
		}

		[Fact]
		public void RunAllRulesRunsEveryStep()
		{
			NewProject(false);

			string message = Dialogs.Run(() => ToolBarClick("m_toolButtonRunAllRules")).Single();

			Assert.Contains("No Records present in the selected config.", message);
			// 58 steps in all, of which only the two login steps find a risk, both from alice.
			Assert.Equal(58, CMTables.ReportData.StepRunState.Count);
			Assert.Equal(2, CMTables.ReportData.StepRunState.Count(s => s.Success == SATSuccess.RiskIdentified.ToString()));
			Assert.Contains(Log("EventLog"), m => m == "All audit execution completed");
		}

		// Cancel stops the run after the step that is running.
		[Fact]
		public void CancelStopsRunAllRules()
		{
			NewProject(false);
			// The first progress report comes while the first step runs, so this handler clicks
			// Cancel then, and only that step gets a run state.
			ProgressChangedEventHandler cancel = (sender, e) => ToolBarClick("m_toolButtonCancel");
			RuleExecution.Instance.ProgressChanged += cancel;
			string message;
			try
			{
				message = Dialogs.Run(() => ToolBarClick("m_toolButtonRunAllRules")).Single();
			}
			finally
			{
				// RuleExecution.Instance is shared, so the handler is removed even on failure;
				// left attached, it would cancel runs in later tests.
				RuleExecution.Instance.ProgressChanged -= cancel;
			}

			Assert.Contains("You have cancelled the execution", message);
			Assert.Equal(new[] { UNUSED_LOGINS }, CMTables.ReportData.StepRunState.Select(s => s.Step));
			Assert.Contains(Log("AdministrativeLogins"), m => m == "Cancelled by user.");
		}

		[Fact]
		public void OverrideMarksStepDone()
		{
			NewProject(false);
			SelectTopic(ADMIN);

			// With no step run, the override marks the current first step as done and moves the
			// current row to the next step.
			Call("m_mainAuditOverride_Click");

			DataGridView steps = Field<DataGridView>("m_gridSteps");
			Assert.Equal(1, steps.Rows[0].Cells[0].Value);
			Assert.Equal(1, steps.CurrentRow.Index);
			Assert.Empty(CMTables.ReportData.StepRunState);
			Assert.Contains(Log("AdministrativeLogins"), m => m == "Step is overridden.");
		}

		// Unchecking a step that ran removes its rows from the report tables, so it can run again.
		[Fact]
		public void UncheckStepRemovesItsReportRows()
		{
			NewProject(false);
			RunStep(ADMIN, UNUSED_LOGINS);
			SelectStep(UNUSED_LOGINS);

			Call("m_mainAuditUncheckStep_Click");

			Assert.Empty(CMTables.ReportData.StepRunState);
			Assert.Equal(0, CMTables.ReportData.ExecutiveSummary.Rows.Count);
			Assert.Equal(0, Field<DataGridView>("m_gridSteps").Rows[0].Cells[0].Value);
			// Run Step is enabled again once the step's state is cleared.
			Assert.True(Field<ToolStripMenuItem>("m_mainAuditRunStep").Enabled);
		}

		// The basic reports hold one row per topic: its recommendation and what the audit found.
		[Theory]
		[InlineData("m_mainToolsExportToWord_Click", ".docx")]
		[InlineData("m_mainToolsExportToPDF_Click", ".pdf")]
		public void WordAndPdfReportsHoldTopicRows(string handler, string extension)
		{
			NewProject(false);
			RunStep(ADMIN, UNUSED_LOGINS);

			List<string> messages = Dialogs.Run(() => Call(handler));

			// Reports are written into the config folder under a name starting with the project
			// name; Single fails if none or several exist.
			string report = Directory.GetFiles(m_config, "Lab_*" + extension).Single();
			Assert.Contains(Path.GetFileName(report) + "'", messages.Single());
			// The report is read as text lines, with a table's cells joined by tabs, as the
			// asserts expect.
			string[] lines = File.ReadAllLines(report);
			Assert.Equal("ProVision Security Audit Tool", lines[0]);
			Assert.Contains("Project Name - Lab", lines);
			Assert.Contains("Administrative Logins\tReview the customer logins.\tSecurity Risk Identified", lines);
			Assert.Contains("Remote Access\tRestrict remote access.\tNot Analyzed", lines);
		}

		[Fact]
		public void ExcelReportHoldsTopicRows()
		{
			NewProject(false);
			RunStep(ADMIN, UNUSED_LOGINS);

			List<string> messages = Dialogs.Run(() => Call("m_mainToolsExportToExcel_Click"));

			string report = Directory.GetFiles(m_config, "Lab_*.xls").Single();
			Assert.Contains(Path.GetFileName(report) + "'", messages.Single());
			string[] lines = File.ReadAllLines(report);
			Assert.Contains("Project Name - Lab", lines);
			// Only the lines from the security sheet's marker onward are searched, so topic rows
			// in an earlier sheet cannot satisfy the asserts.
			string[] security = lines.SkipWhile(l => l != "[Sheet] SECURITY REPORT").ToArray();
			Assert.Contains("Administrative Logins\tReview the customer logins.\tSecurity Risk Identified", security);
			Assert.Contains("Limit Incoming Calls\tLimit incoming calls.\tNot Analyzed", security);
		}

		[Fact]
		public void ViewPreviousReportsOpensChosenFile()
		{
			NewProject(false);
			string previous = Path.Combine(m_config, "Lab_previous.docx");
			// An empty file, so opening it fails and the handler reports it by its full path.
			File.WriteAllText(previous, "");

			// The second callback answers the open file dialog that the handler shows.
			List<string> messages = Dialogs.Run(() => Call("m_MenuToolsPreviousReports_Click"), dialog => ChooseFile(dialog, previous));

			Assert.Contains("Cannot open '" + previous + "'", messages.Single());
		}

		[Fact]
		public void ClearAuditLogsResetsRuleStates()
		{
			NewProject(false);
			RunStep(ADMIN, UNUSED_LOGINS);

			Call("m_menuToolsClearEventLog_Click");

			Assert.Empty(CMTables.ReportData.StepRunState);
			Assert.Equal(0, CMTables.ReportData.ExecutiveSummary.Rows.Count);
			Assert.Equal(0, Field<DataGridView>("m_gridSteps").Rows[0].Cells[0].Value);
			// The administrative login result grid is emptied as well as the report tables.
			Assert.Equal(0, ((DataTable)Field<DataGridView>("m_dataGridViewAdministrativeLogin").DataSource).Rows.Count);
			Assert.Contains(Log("EventLog"), m => m == "Clear Log is clicked");
		}

		[Fact]
		public void SwitchPanesMovesTopics()
		{
			Panel topics = Field<Panel>("m_panelTopics");
			DockStyle dock = topics.Dock;

			Call("m_mainViewSwap_Click");

			Assert.NotEqual(dock, topics.Dock);
			// After the swap, the splitter follows the topics panel to the same side.
			Assert.Equal(topics.Dock, Field<Splitter>("m_splitterSteps").Dock);
		}

		[Fact]
		public void DisplayEventLogHidesAndShowsLog()
		{
			TabControl log = Field<TabControl>("m_tabControlEventLog");

			// The menu item toggles: the first call hides the log and unchecks the item, and the
			// second call shows the log again.
			Call("m_mainViewEventLog_Click");
			Assert.False(log.Visible);
			Assert.False(Field<ToolStripMenuItem>("m_mainViewEventLog").Checked);

			Call("m_mainViewEventLog_Click");
			Assert.True(log.Visible);
		}

		[Fact]
		public void HelpSaysWhereItIsLooked()
		{
			string message = Dialogs.Run(() => Call("DisplayHelp")).Single();

			Assert.Contains(Config.SATHelpPath, message);
		}

		[Fact]
		public void AboutShowsToolAndLicence()
		{
			string title = null, details = null;

			// The callback reads the About dialog's labels while it is open, then closes it so
			// Dialogs.Run can return.
			Dialogs.Run(() => Call("m_mainHelpAboutSAT_Click"), dialog =>
			{
				title = Get<Label>(dialog, "m_labelTMT").Text;
				details = Get<Label>(dialog, "m_labelDetails").Text;
				dialog.Close();
			});

			Assert.StartsWith("Security Audit Tool ", title);
			Assert.Contains("No licence", details);
		}

		[Fact]
		public void ExitClosesForm()
		{
			Call("m_fileMenuExit_Click");

			Assert.False(m_form.Visible);
		}

		// The advanced Word report is behind its own licence feature, which the program never has here;
		// this drives the report as the program does when licensed: executive summary with the risky
		// step, contents, numbered headings, the step's table and the toll fraud appendix.
		[Fact]
		public void AdvancedWordReportHoldsSummaryAndStepTables()
		{
			NewProject(false);
			RunStep(ADMIN, UNUSED_LOGINS);
			GenerateReport generate = GenerateReport.Instance;
			generate.ProjectName = "Lab";
			generate.ConfigName = Path.Combine(Config.SATPVNProjectsPath, "Lab.prj\\Sw1.swi\\Cfg1.cfg");
			WordReport word = new WordReport();
			// Type.Missing fills the optional arguments of the Word interop calls, which take them
			// by ref.
			word.Missing = Type.Missing;
			word.WordApplication = new Microsoft.Office.Interop.Word.Application();
			// GetTempFile gives the template that the new document is based on.
			object template = word.GetTempFile("Lab");
			word.WordDocument = word.WordApplication.Documents.Add(ref template, ref word.Missing, ref word.Missing, ref word.Missing);
			// The private report field is set by hand because the licensed path that would set it
			// never runs in this test.
			typeof(GenerateReport).GetField("m_WordReport", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(generate, word);

			typeof(GenerateReport).GetMethod("GenerateSatAdvancedReport", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(generate, null);
			// SaveWordDocument returns the path of the saved file, which is then read as text
			// lines.
			string[] lines = File.ReadAllLines(word.SaveWordDocument("Lab", m_config));

			Assert.Equal(new[] { "[Contents]", "1. Executive Summary", "2. Detailed Report", "2.1. Administrative Logins", "2.1.1. Check for Unused Logins" },
				lines.SkipWhile(l => l != "[Contents]").Take(5));
			Assert.Contains("Category\tAdministrative Logins", lines);
			Assert.Contains("Failed Records\tLogin: alice", lines);
			Assert.Contains("Execution Status: Security Risk Identified", lines);
			Assert.Contains("alice\t**Never logged in**", lines);
			// A row of the toll fraud appendix.
			Assert.Contains("011\t881\tGlobal Mobile Satellite System", lines);
			// The footer with the page field is the last line written.
			Assert.Equal("[Footer] {PAGE}", lines.Last());
		}

		// File > New: the project dialog is answered with project Lab and config Cfg1 (and, for a
		// follow-up audit, the initial config Cfg0).
		private List<string> NewProject(bool followUp)
		{
			// The callback can see the same dialog more than once while it stays open; the set
			// makes sure it is filled and OK is clicked only once.
			HashSet<Form> answered = new HashSet<Form>();
			return Dialogs.Run(() => Call("m_fileMenuNew_Click"), dialog =>
			{
				// Message boxes and other forms are left to Dialogs.Run itself.
				if (!(dialog is ProjectPropertiesForm) || !answered.Add(dialog))
				{
					return;
				}
				Get<TextBox>(dialog, "m_textProjectName").Text = "Lab";
				WindowHelper.SelectTreeNode(Get<TreeView>(dialog, "m_treeSource"), "Lab", "Sw1", "Cfg1");
				if (followUp)
				{
					Get<CheckBox>(dialog, "m_chkFollowUpAudit").Checked = true;
					WindowHelper.SelectTreeNode(Get<TreeView>(dialog, "m_treeInitial"), "Lab", "Sw1", "Cfg0");
				}
				// Posted rather than clicked directly, so the callback returns before OK's handler
				// runs and opens its message box.
				Click(Get<Button>(dialog, "m_buttonOK"));
			});
		}

		private List<string> RunStep(string topic, string step)
		{
			SelectTopic(topic);
			SelectStep(step);
			return Dialogs.Run(() => Call("m_mainAuditRunStep_Click"));
		}

		private void SelectTopic(string topic)
		{
			DataGridView topics = Field<DataGridView>("m_gridTopics");
			// Cell 1 holds the topic name, and Single throws if the name is absent or repeated.
			DataGridViewRow row = topics.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == topic);
			topics.CurrentCell = row.Cells[1];
			// Setting CurrentCell does not raise CellClick, so the handler is called directly with
			// the same column and row.
			Call("m_gridTopics_CellClick", new DataGridViewCellEventArgs(1, row.Index));
		}

		private void SelectStep(string step)
		{
			DataGridView steps = Field<DataGridView>("m_gridSteps");
			// In this grid the step name is in cell 2, and cell 0 holds the state.
			DataGridViewRow row = steps.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[2].Value == step);
			steps.CurrentCell = row.Cells[2];
			Call("m_gridSteps_CellClick", new DataGridViewCellEventArgs(2, row.Index));
		}

		private IEnumerable<string> StepNames()
		{
			return Field<DataGridView>("m_gridSteps").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[2].Value);
		}

		// The messages of a log table of the project dataset.
		private IEnumerable<string> Log(string table)
		{
			// Each log table of the dataset has a Message column; the table names used are
			// EventLog and one per topic.
			return Field<ProjectDataset>("m_projectDataset").Tables[table].Rows.Cast<DataRow>().Select(r => (string)r["Message"]);
		}

		private void ToolBarClick(string button)
		{
			// The handler tells toolbar buttons apart by the button in the event args, so the
			// private button itself is passed.
			Call("m_toolBar_ButtonClick", new ToolBarButtonClickEventArgs(Field<ToolBarButton>(button)));
		}

		// The open file dialog is answered with the file.
		private static void ChooseFile(Form dialog, string file)
		{
			List<Control> controls = new List<Control>();
			// A depth-first walk over all nested controls, since the file name box and the Open
			// button sit inside containers.
			Stack<Control> pending = new Stack<Control>(new Control[] { dialog });
			while (pending.Count > 0)
			{
				Control control = pending.Pop();
				controls.Add(control);
				foreach (Control child in control.Controls)
				{
					pending.Push(child);
				}
			}
			// The named combo box if there is one, otherwise the first editable one.
			controls.OfType<ComboBox>().First(c => c.Name == "fileNameComboBox" || c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
			// The button text may carry a mnemonic ampersand.
			Click(controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "&Open"));
		}

		// Clicks once the dialogs' timer tick has returned, so the message boxes the click opens are
		// answered too.
		private static void Click(Button button)
		{
			// BeginInvoke queues the click on the message loop and returns at once.
			button.BeginInvoke((Action)button.PerformClick);
		}

		private T Field<T>(string name)
		{
			return Get<T>(m_form, name);
		}

		private static T Get<T>(object owner, string name)
		{
			// GetField returns null for an unknown name, so a misspelled field shows up as a
			// NullReferenceException here.
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		private void Call(string handler, EventArgs args = null)
		{
			MethodInfo method = typeof(SATUIMainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
			// Parameterless methods such as DisplayHelp get no arguments, and event handlers get
			// the form as sender plus the args, or EventArgs.Empty when none are given.
			method.Invoke(m_form, method.GetParameters().Length == 0 ? null : new object[] { m_form, args ?? EventArgs.Empty });
		}
	}
}
