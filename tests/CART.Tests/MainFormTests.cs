/*
 * Drives the CART main form's menu, toolbar and grid handlers by reflection through the fixture,
 * on project Audit opened from Cfg1 before each test. Each test selects a topic row and a step row
 * as a click would, runs a handler inside Dialogs.Run, and checks the returned message box texts,
 * the per-topic log tables of the form's project dataset, and the state cell of the grid rows. In
 * the steps grid that state reads 0 before a run, 2 after a failing run and 1 after an override.
 * The topics grid holds its states as strings. Tests that import rules also write into the copied
 * Data folder.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.CART.Data;
using Galdevia.ProVision.CART.Model;
using Galdevia.ProVision.CART.UI;
using ProVision.Tests;
using Form = System.Windows.Forms.Form;
using Xunit;

namespace CART.Tests
{
	// The jobs of the CART main form, behind the licence check, on a config whose trunk group 1
	// has members and a name and trunk group 2 has neither.
	public class MainFormTests : CartFixture
	{
		/// <summary>
		/// Step of the Trunk Groups topic whose row has index 7 in the steps grid; trunk group 2,
		/// written with only its number, fails it.
		/// </summary>
		private const string MEMBERS = "Trunk Groups should have members";
		private const string USER_RULE = "Trunk Group Names";

		/// <summary>
		/// The first three lines and the last line wrap the single rule element. The rebuild test
		/// slices the array by those positions, so lines must not be added outside that element.
		/// The DTD refusal test drops the recommendation line.
		/// </summary>
		private static readonly string[] RULES =
		{
			"<?xml version=\"1.0\" encoding=\"utf-8\"?>",
			"<!DOCTYPE rules SYSTEM \"cartRule.dtd\">",
			"<rules>",
			"  <rule name=\"Trunk Group Names\">",
			"    <steps>",
			"      <step name=\"Trunk groups should have a name\" ruleType=\"error\">",
			"        <description>Every trunk group has a name.</description>",
			"        <recommendation>Name the trunk group.</recommendation>",
			"        <keyField fid=\"10000\">Group Number</keyField>",
			"        <validationCondition>1</validationCondition>",
			"        <dataBlock>",
			"          <table>trunk-group</table>",
			"          <fieldName>Group Name</fieldName>",
			"          <fid id=\"GroupName\">20000</fid>",
			"          <check>fid001 hasValue</check>",
			"        </dataBlock>",
			"      </step>",
			"    </steps>",
			"  </rule>",
			"</rules>",
		};

		/// <summary>
		/// The form already exists when this runs, because the base constructor runs first.
		/// NewProject then opens Cfg1 as project Audit, so every test starts with the tables loaded
		/// and the topics listed.
		/// </summary>
		public MainFormTests()
		{
			// WriteForm writes entry i to field i+1 and skips nulls, so only fields 1, 2 and 17
			// are set here. The second record sets field 1 alone, giving group 2 no name and no
			// member.
			string[] one = new string[17];
			one[0] = "1";
			one[1] = "To PSTN";
			one[16] = "1/A/01";
			WriteForm("Cfg1", "trunk-group", one, new[] { "2" });
			NewProject("Cfg1");
		}

		/// <summary>
		/// Read through reflection on each use, so a test always sees the form's current dataset.
		/// </summary>
		private ProjectDataset Logs
		{
			get { return Field<ProjectDataset>("m_projectDataset"); }
		}

		private DataGridView Steps
		{
			get { return Field<DataGridView>("m_gridSteps"); }
		}

		/// <summary>
		/// Matches the whole message exactly, so a test can check how many rows carry that one
		/// text.
		/// </summary>
		private DataRow[] TrunkGroupLog(string message)
		{
			return Logs.TrunkGroup.Select().Where(r => (string)r["Message"] == message).ToArray();
		}

		[Fact]
		public void NewProjectLoadsConfigTablesAndListsTopics()
		{
			DataGridView topics = Field<DataGridView>("m_gridTopics");
			Assert.Equal(new[] { "Trunk Groups", "Locations", "Dialplan", "IP Network Region", "ARS-AAR", "COS Group", "COR" },
				topics.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[2].Value));
			// Group numbers come out in the order WriteForm appended the records.
			Assert.Equal(new[] { "1", "2" }, CMTables.CMTableData.CMTrunkGroup.Select(t => t.GroupNumber));
			// Thirteen steps in the Trunk Groups topic, listed for it as the first topic; the
			// run-all test expects one start entry per step.
			Assert.Equal(13, Steps.Rows.Count);
			Assert.Equal("Project created : Audit", Logs.EventLog[0]["Message"]);
		}

		[Fact]
		public void ExitClosesTheForm()
		{
			Call("m_fileMenuExit_Click");

			Assert.True(m_form.IsDisposed);
		}

		[Fact]
		public void SwitchPanesAndEventLogToggle()
		{
			Call("m_mainViewSwap_Click");
			Call("m_mainViewEventLog_Click");

			// After the swap the topics panel docks right, and the toggle hides the event log and
			// unpushes its button, so both must start shown.
			Assert.Equal(DockStyle.Right, Field<Panel>("m_panelTopics").Dock);
			Assert.False(Field<TabControl>("m_tabControlEventLog").Visible);
			Assert.False(Field<ToolBarButton>("m_toolButtonEventLog").Pushed);
		}

		[Fact]
		public void RunStepFailsTrunkGroupWithoutMembers()
		{
			Select("Trunk Groups", MEMBERS);

			// Single also asserts that exactly one message box was shown.
			string message = Dialogs.Run(() => Call("m_mainAuditRunStep_Click")).Single();

			Assert.Contains("Rule Execution for 'Trunk Groups' not completed successfully!", message);
			DataRow failed = TrunkGroupLog("Step Failed for: Group Number = 2").Single();
			Assert.Equal("Lab.prj/Sw1.swi/Cfg1.cfg", failed["Config"]);
			Assert.Equal("Error", failed["Severity"]);
			// The run moves the current row to the next step, index 8, while the run row keeps the
			// failure state 2.
			Assert.Equal(2, Steps.Rows[7].Cells[0].Value);
			Assert.Equal(8, Steps.CurrentRow.Index);
		}

		// With a second config whose trunk group has members, the step's state shown for the topic
		// is still the first config's failure.
		[Fact]
		public void StepStateShowsTheFailureOfAnEarlierConfig()
		{
			// Cfg2's group 1 has a member but no second group, so Cfg2 alone would not fail
			// MEMBERS.
			string[] one = new string[17];
			one[0] = "1";
			one[16] = "1/A/01";
			WriteForm("Cfg2", "trunk-group", one);
			System.Collections.ArrayList configs = Field<System.Collections.ArrayList>("m_configList");
			configs.Add(ConfigPath("Cfg2"));
			// The CM tables are rebuilt for both configs with the switch type 6.3, and the logs
			// are cleared, so the following run covers Cfg1 and Cfg2 together.
			CMTables.InitializeCMTablesForConfig(configs, new System.Collections.ArrayList(), "6.3");
			Call("ClearAllLogTables");
			Select("Trunk Groups", MEMBERS);
			Dialogs.Run(() => Call("m_mainAuditRunStep_Click"));
			Assert.Equal(2, Steps.Rows[7].Cells[0].Value);

			// Selecting again reloads the step states for the topic; the state must stay 2 even
			// though Cfg2, run last, passed.
			Select("Trunk Groups", MEMBERS);

			Assert.Equal("Lab.prj/Sw1.swi/Cfg1.cfg", TrunkGroupLog("Step Failed for: Group Number = 2").Single()["Config"]);
			Assert.Equal(2, Steps.Rows[7].Cells[0].Value);
		}

		[Fact]
		public void RunAllRunsEveryStepOfTheTopic()
		{
			Select("Trunk Groups", null);

			string message = Dialogs.Run(() => Call("m_mainAuditRunAll_Click")).Single();

			Assert.Contains("Rule Execution for 'Trunk Groups' not completed successfully!", message);
			// Thirteen start entries, one for each step of the topic.
			Assert.Equal(13, Logs.TrunkGroup.Select().Count(r => (string)r["Message"] == "Step execution started."));
			Assert.Contains(TrunkGroupLog("Step Failed for: Group Number = 2"), r => (string)r["Step"] == MEMBERS);
			Assert.All(Steps.Rows.Cast<DataGridViewRow>(), row => Assert.NotEqual(0, row.Cells[0].Value));
		}

		[Fact]
		public void RunAllRulesRunsEveryTopic()
		{
			string message = Dialogs.Run(() => ClickToolBar("m_toolBar", "m_toolButtonRunAllRules")).Single();

			Assert.Contains("All audit execution not completed successfully!", message);
			Assert.Contains(TrunkGroupLog("Step Failed for: Group Number = 2"), r => (string)r["Step"] == MEMBERS);
			// Cfg1 has no COR form, so that topic only logs that it found no records, yet its
			// topic state is still set.
			Assert.Contains(Logs.COR.Rows.Cast<DataRow>(), r => (string)r["Message"] == "No records found to execute step!");
			Assert.All(Field<DataGridView>("m_gridTopics").Rows.Cast<DataGridViewRow>(), row => Assert.Equal("1", row.Cells[0].Value));
		}

		/// <summary>
		/// Checks that only one Trunk Groups step starts after the cancel and that the event log
		/// ends with the cancellation entry.
		/// </summary>
		[Fact]
		public void CancelStopsRunAllRules()
		{
			// Cancel is clicked while the first step runs.
			RuleExecution.StepRunDelegate cancel = (topic, step, success, config) => ClickToolBar("m_toolBar", "m_toolButtonCancel");
			// RuleExecution.Instance is shared by every test, so the handler is removed in
			// finally. That way a failing run cannot leave it clicking Cancel in later tests.
			RuleExecution.Instance.StepRun += cancel;
			string message;
			try
			{
				message = Dialogs.Run(() => ClickToolBar("m_toolBar", "m_toolButtonRunAllRules")).Single();
			}
			finally
			{
				RuleExecution.Instance.StepRun -= cancel;
			}

			Assert.Contains("You have cancelled the execution.", message);
			Assert.Equal("All audit execution cancelled", Logs.EventLog.Rows.Cast<DataRow>().Last()["Message"]);
			Assert.Single(Logs.TrunkGroup.Select().Where(r => (string)r["Message"] == "Step execution started."));
		}

		[Fact]
		public void OverrideMarksStepRunAndUncheckResetsIt()
		{
			Select("Trunk Groups", MEMBERS);

			// Override sets the state to 1 and logs it. The run that follows is refused, because
			// the step counts as run.
			Call("m_mainAuditOverride_Click");

			Assert.Equal(1, Steps.Rows[7].Cells[0].Value);
			Assert.Single(TrunkGroupLog("Step is overridden."));
			string message = Dialogs.Run(() => { Select("Trunk Groups", MEMBERS); Call("m_mainAuditRunStep_Click"); }).Single();
			Assert.Contains("Step not selected or already run.", message);

			// The step is selected again before Uncheck, which resets the state to 0 and enables
			// Run Step again.
			Select("Trunk Groups", MEMBERS);
			Call("m_mainAuditUncheckStep_Click");

			Assert.Equal(0, Steps.Rows[7].Cells[0].Value);
			Assert.Single(TrunkGroupLog("Step is unchecked."));
			Assert.True(Field<ToolStripMenuItem>("m_mainAuditRunStep").Enabled);
		}

		[Fact]
		public void ImportRuleAddsTopicThatRunsThroughUserDefinedRuleExecution()
		{
			string file = Path.Combine(m_root, "rules.xml");
			File.WriteAllLines(file, RULES);

			string message = ImportRule(file, false).Single();

			// A valid file is copied into the Data folder's userDefinedRules.xml. Its rule becomes
			// the last topic row, with state "0", "Yes" and the rule name.
			Assert.Contains("Validation is successfully completed!", message);
			Assert.Contains("Trunk groups should have a name", File.ReadAllText(Path.Combine(DataPath, "userDefinedRules.xml")));
			DataGridViewRow topic = Field<DataGridView>("m_gridTopics").Rows.Cast<DataGridViewRow>().Last();
			Assert.Equal(new object[] { "0", "Yes", USER_RULE }, topic.Cells.Cast<DataGridViewCell>().Select(c => c.Value));

			Select(USER_RULE, "Trunk groups should have a name");
			message = Dialogs.Run(() => Call("m_mainAuditRunStep_Click")).Single();

			Assert.Contains("Please check the 'User Defined Rules' tab", message);
			// User defined steps log to the UserDefined table, with a line per failing record and
			// a summary line.
			string[] log = Logs.UserDefined.Select().Select(r => (string)r["Message"]).ToArray();
			Assert.Contains("Step Failed for record: Group Number = 2", log);
			Assert.Contains("Step failed for one or more records with Group Number : 2", log);
		}

		// Rebuilding the user defined topics that have not run (A and C, with B run between them)
		// keeps B's step states with B's row.
		[Fact]
		public void RebuildingUserTopicsKeepsTheStatesOfOneThatRan()
		{
			string file = Path.Combine(m_root, "rules.xml");
			// Keeps only the rule element's lines. Each copy renames the rule to "Trunk Group
			// Names A", "B" or "C" by replacing the name inside its attribute, and all three
			// copies go inside one rules element.
			string[] rule = RULES.Skip(3).Take(RULES.Length - 4).ToArray();
			File.WriteAllLines(file, RULES.Take(3).Concat(new[] { " A", " B", " C" }.SelectMany(n => rule.Select(line => line.Replace(USER_RULE, USER_RULE + n)))).Concat(RULES.Skip(RULES.Length - 1)));
			ImportRule(file, false);
			Select(USER_RULE + " B", "Trunk groups should have a name");
			Dialogs.Run(() => Call("m_mainAuditRunStep_Click"));

			// Rebuilds the user defined topics while A and C have not run; B's row must keep B's
			// failed state 2.
			Call("ShowNewRulesOnMainPage");

			Select(USER_RULE + " B", null);
			Assert.Equal(2, Steps.Rows[0].Cells[0].Value);
		}

		[Fact]
		public void ImportRuleRefusesFileFailingTheDtd()
		{
			string file = Path.Combine(m_root, "rules.xml");
			File.WriteAllLines(file, RULES.Where(line => !line.Contains("<recommendation>")));

			// The dialog stays open on a refused file, so the answer cancels it. Nothing is then
			// written, and the topics stay at the 7 predefined ones.
			string message = ImportRule(file, true).Single();

			Assert.Contains("Validation error", message);
			Assert.Contains("'recommendation'", message);
			Assert.False(File.Exists(Path.Combine(DataPath, "userDefinedRules.xml")));
			Assert.Equal(7, Field<DataGridView>("m_gridTopics").Rows.Count);
		}

		// Audit > Import Rule with the file; a refused file leaves the dialog open, to be cancelled.
		private System.Collections.Generic.List<string> ImportRule(string file, bool thenCancel)
		{
			// Once answers the dialog a single time. The validation result box opens from the
			// answer and must still be picked up by the later ticks.
			return Dialogs.Run(() => Call("m_menuImportRule_Click"), Once(dialog =>
			{
				Field<TextBox>(dialog, "m_textSelectedFile").Text = file;
				Field<Button>(dialog, "m_buttonValidate").PerformClick();
				if (thenCancel)
				{
					Field<Button>(dialog, "m_buttonCancel").PerformClick();
				}
			}));
		}

		[Fact]
		public void GenerateReportWritesTheConfigsRowsAndPreviousReportsOpensIt()
		{
			Select("Trunk Groups", MEMBERS);
			Dialogs.Run(() => Call("m_mainAuditRunStep_Click"));

			string message = Dialogs.Run(() => Call("m_mainToolsExportToExcel_Click")).Single();

			// The report lands in the config folder, named after project, switch and config, and
			// holds the log rows from the run above.
			string report = Directory.GetFiles(ConfigPath("Cfg1"), "*.xls").Single();
			Assert.Matches("Audit_Lab_Sw1_Cfg1_.*\\.xls$", report);
			// Opening the report fails in the test run, and the message names its full path;
			// opening it again from Previous Reports gives the same message.
			Assert.Contains("Cannot open '" + report + "'", message);
			string text = File.ReadAllText(report);
			Assert.Contains("[Sheet] Trunk Group\n", text);
			Assert.Contains("Step Failed for: Group Number = 2", text);

			message = Dialogs.Run(() => Call("m_MenuToolsPreviousReports_Click"), Once(dialog => ChooseFile(dialog, report))).Single();

			Assert.Contains("Cannot open '" + report + "'", message);
		}

		// Mono's open-file dialog: the file name box and the Open button.
		private static void ChooseFile(Form dialog, string file)
		{
			// The file name box is taken as the first control that is exactly a ComboBox, not a
			// subclass, and whose text is still empty.
			dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = file;
			dialog.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
		}

		[Fact]
		public void ClearAuditLogsEmptiesLogsAndStates()
		{
			Select("Trunk Groups", MEMBERS);
			Dialogs.Run(() => Call("m_mainAuditRunStep_Click"));

			Call("m_menuToolsClearEventLog_Click");

			// Clearing empties the topic logs and the summary, resets the step states to 0, and
			// then adds its own entry to the event log.
			Assert.Empty(Logs.TrunkGroup.Rows);
			Assert.Empty(Logs.mSummary.Rows);
			Assert.Equal(0, Steps.Rows[7].Cells[0].Value);
			Assert.Equal("Clear Log is clicked", Logs.EventLog.Rows.Cast<DataRow>().Last()["Message"]);
		}

		[Fact]
		public void HelpSaysWhereItLooked()
		{
			string message = Dialogs.Run(() => Call("m_mainHelpContents_Click")).Single();

			Assert.Contains("The CART help file '" + Config.CARTHelpPath + "' cannot be found!", message);
		}

		[Fact]
		public void AboutShowsToolAndLicence()
		{
			string title = null;
			// The answer reads both labels and closes the About dialog itself, because it has no
			// OK button to click.
			Dialogs.Run(() => Call("m_mainHelpAboutCART_Click"), Once(dialog =>
			{
				title = Field<Label>(dialog, "m_labelTMT").Text + " / " + Field<Label>(dialog, "m_labelDetails").Text;
				dialog.Close();
			}));

			Assert.StartsWith("Configuration Audit & Reporting Tool ", title);
			// The tests run without a licence, and the details label says so.
			Assert.Contains("No licence", title);
		}
	}
}
