using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.SCT.Data;
using Galdevia.ProVision.SCT.Model;
using Galdevia.ProVision.SCT.UI;
using Microsoft.Win32;
using ProVision.Tests;
using PVN;
using Xunit;
using Form = System.Windows.Forms.Form;

namespace SCT.Tests
{
	// The jobs of the Status and Connectivity Tool's main form (behind the licence check), on a ProVision
	// config the test writes with the PVN stand-in, as the SCT retrieval transactions would: project Lab,
	// switch Sw1, config Cfg1 with the forms "system-parameters customer-options" (one record),
	// "status health" (12 records) and "alarms" (none). No other form exists.
	public class MainFormTests : IDisposable
	{
		private const string STATUS = "Status Check";
		private const string HEALTH = "Check System Health";

		private readonly string m_root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly object m_projectsPath = BaseConfig.PVRegKey.GetValue("ProjectsPath");
		private readonly string m_config;
		private readonly SCTUIMainForm m_form;

		public MainFormTests()
		{
			string projects = Path.Combine(m_root, "default.px");
			BaseConfig.PVRegKey.SetValue("ProjectsPath", projects);
			m_config = Path.Combine(projects, "Lab.prj", "Sw1.swi", "Cfg1.cfg");
			WriteForm("system-parameters customer-options", 1);
			WriteForm("status health", 12);
			WriteForm("alarms", 0);
			m_form = new SCTUIMainForm(new string[0], 0);
			m_form.Show();
		}

		public void Dispose()
		{
			m_form.Close();
			RegistryKey key = BaseConfig.PVRegKey;
			if (m_projectsPath == null)
			{
				key.DeleteValue("ProjectsPath", false);
			}
			else
			{
				key.SetValue("ProjectsPath", m_projectsPath);
			}
			Directory.Delete(m_root, true);
		}

		// A form of the config with records "<form> <n>" / "ok" in fields 1 << 16 and 2 << 16.
		private void WriteForm(string form, int records)
		{
			Directory.CreateDirectory(m_config);
			Table table = new TableClass();
			Assert.True(table.Open(form, Path.Combine(m_config, form + ".tbl")));
			for (int i = 1; i <= records; i++)
			{
				TableRecord record = new TableRecordClass();
				record.Set(1 << 16, form + " " + i);
				record.Set(2 << 16, "ok");
				table.Append(record);
			}
			table.Close();
		}

		[Fact]
		public void StartStopsAtLicenceMessage()
		{
			MethodInfo main = typeof(SCTUIMainForm).Assembly.GetType("Galdevia.ProVision.SCT.UI.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);

			string message = Dialogs.Run(() => main.Invoke(null, new object[] { new string[0] })).Single();

			Assert.Equal("SCT requires a current ProVision license!", message);
		}

		[Fact]
		public void NewProjectLoadsConfigAndTopics()
		{
			string loginFile = Path.Combine(m_root, "gateways.csv");
			File.WriteAllText(loginFile, "10.0.0.1,admin,secret\n");

			string message = NewProject("craft", "secret", "secret", loginFile, "Lab {1}").Single();

			Assert.Contains("SCT_Retrieval_Transaction_I", message);
			Assert.Equal(new[] { "Initial Setup", STATUS, "Platform Check", "Alarms and Failures Check", "Security Check", "Ethernet Check" },
				Field<DataGridView>("m_gridTopics").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value));
			Assert.Equal(new[] { "Read System Information" }, StepNames());
			// Counting a topic's steps leaves the steps read for the shown topic.
			Assert.Equal(1, RuleExecution.Instance.GetStepCount("Initial Setup"));
			Assert.Equal(new[] { "Read System Information" }, XmlHelper.Steps.Cast<string>());
			Assert.Contains(Log(), m => m.EndsWith("Lab.prj\\Sw1.swi\\Cfg1.cfg"));
			Assert.Contains("Project created : Lab {1}", Log());
			Assert.Equal(new[] { loginFile, "craft", "secret" },
				new[] { "m_credentialsPath", "m_login", "m_password" }.Select(f => Get<string>(CMTables.CMTableData, f)));
		}

		// The switch password must be confirmed; the dialog stays open and no project is made.
		[Fact]
		public void NewProjectRefusesUnconfirmedPassword()
		{
			List<string> messages = NewProject("craft", "secret", "other");

			Assert.Equal("Password and Confirm Password do not match", messages.Single());
			Assert.Equal(0, Field<DataGridView>("m_gridTopics").Rows.Count);
		}

		[Fact]
		public void NewProjectHelpSaysWhereItLooked()
		{
			ProjectPropertiesForm dialog = new ProjectPropertiesForm();

			string message = Dialogs.Run(() => dialog.GetType().GetMethod("DisplayHelp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, null)).Single();

			Assert.Contains(Config.SCTNewProjectHelpPath, message);
		}

		// A step whose form holds records succeeds: its state, the executive summary and the form's rows.
		[Fact]
		public void RunStepOnFormWithRecordsGivesSuccess()
		{
			NewProject();

			string message = RunStep(STATUS, HEALTH).Single();

			Assert.Contains("completed successfully", message);
			Assert.Equal(SCTSuccess.Success.ToString(), CMTables.ReportData.StepRunState.Single().Success);
			Assert.Equal(new[] { "Category", STATUS, "Step", HEALTH, "Execution Status", "Step Successful", "", "" },
				CMTables.ReportData.ExecutiveSummary.Rows.Cast<DataRow>().SelectMany(r => r.ItemArray.Cast<string>()));
			Assert.Equal("status health 12", CMTables.CMTableData.GetTableDataForStep(STATUS, HEALTH).Single().Rows[11][0]);
			Assert.Equal(1, Field<DataGridView>("m_gridSteps").Rows[0].Cells[0].Value);
			Assert.Contains(Log(), m => m == "Succeeded");
		}

		// A form the config lacks: no records, and the user is warned.
		[Fact]
		public void RunStepOnAbsentFormGivesNoRecord()
		{
			NewProject();

			string message = RunStep(STATUS, "Check Trunk Group Status").Single();

			Assert.Contains("No Records present in the selected config", message);
			Assert.Equal(SCTSuccess.NoRecord.ToString(), CMTables.ReportData.StepRunState.Single().Success);
			Assert.Contains(Log(), m => m == "Table 'status trunk' not found or is empty.");
			Assert.Empty(CMTables.CMTableData.GetTableDataForStep(STATUS, "Check Trunk Group Status"));
			Assert.Equal(2, Field<DataGridView>("m_gridSteps").Rows[2].Cells[0].Value);
		}

		// A step that ran is not run again.
		[Fact]
		public void RunStepSkipsStepThatRan()
		{
			NewProject();
			RunStep(STATUS, HEALTH);

			string message = RunStep(STATUS, HEALTH).Single();

			Assert.Equal("Step '" + HEALTH + "' has already been run.", message);
			Assert.Single(CMTables.ReportData.StepRunState);
		}

		[Fact]
		public void RunAllRunsEveryStepOfTopic()
		{
			NewProject();
			SelectTopic(STATUS);

			string message = RunInBackground(() => Call("m_mainAuditRunAll_Click")).Single();

			Assert.Contains("Steps for Status Check completed, some without records", message);
			Assert.Equal(new[] { HEALTH, "Check Media Gateway Status", "Check Trunk Group Status" }, CMTables.ReportData.StepRunState.Select(s => s.Step));
			Assert.Equal(1, Field<DataGridView>("m_gridTopics").Rows[1].Cells[0].Value);
		}

		// Every step of every topic; the empty alarms form gives no records as an absent one does.
		[Fact]
		public void RunAllRulesRunsEveryStep()
		{
			NewProject();

			string message = RunInBackground(() => ToolBarClick("m_toolButtonRunAllRules")).Single();

			Assert.Contains("Steps for All Rules completed", message);
			Assert.Contains("Number of steps Executed: 12", message);
			Assert.Equal(12, CMTables.ReportData.StepRunState.Count);
			Assert.Equal(new[] { "Read System Information", HEALTH },
				CMTables.ReportData.StepRunState.Where(s => s.Success == SCTSuccess.Success.ToString()).Select(s => s.Step));
			Assert.Equal(SCTSuccess.NoRecord.ToString(), CMTables.ReportData.StepRunState.Single(s => s.Step == "Check Active Alarms").Success);
			Assert.Contains(Log(), m => m == "Steps execution completed");
		}

		// Cancel stops the run after the step that is running.
		[Fact]
		public void CancelStopsRunAllRules()
		{
			NewProject();
			ProgressChangedEventHandler cancel = (sender, e) => ToolBarClick("m_toolButtonCancel");
			RuleExecution.Instance.ProgressChanged += cancel;
			string message;
			try
			{
				message = RunInBackground(() => ToolBarClick("m_toolButtonRunAllRules")).Single();
			}
			finally
			{
				RuleExecution.Instance.ProgressChanged -= cancel;
			}

			Assert.Contains("You have cancelled the execution", message);
			Assert.Equal(new[] { "Read System Information" }, CMTables.ReportData.StepRunState.Select(s => s.Step));
			Assert.Contains(Log(), m => m == "Cancelled by user.");
		}

		// The Word and PDF reports: the cover, contents, executive summary and the topics run with the
		// first 10 records of a step; the rest are in the appendix.
		[Theory]
		[InlineData("m_mainToolsExportToWord_Click", ".docx")]
		[InlineData("m_mainToolsExportToPDF_Click", ".pdf")]
		public void WordAndPdfReportsHoldTopicsRun(string handler, string extension)
		{
			NewProject();
			RunStep(STATUS, HEALTH);
			RunStep(STATUS, "Check Trunk Group Status");

			List<string> messages = Dialogs.Run(() => Call(handler));

			string report = Directory.GetFiles(m_config, "Lab_*" + extension).Single();
			Assert.Contains(Path.GetFileName(report) + "'", messages.Single());
			string[] lines = File.ReadAllLines(report);
			Assert.Equal("ProVision Status and Connectivity Tool", lines[0]);
			Assert.Contains("Project Name - Lab", lines);
			Assert.Contains("Step\t" + HEALTH, lines);
			Assert.Contains(lines, l => l.EndsWith(". " + STATUS));
			Assert.Contains("Execution Status: Step Successful", lines);
			Assert.Contains("Execution Status: No Records", lines);
			Assert.Contains("status health 10\tok", lines);
			Assert.Contains("Remaining 2 records", lines);
			Assert.Contains("status health 12\tok", lines.SkipWhile(l => !l.EndsWith("Appendix A - Detailed Report: Remaining Table Data")));
			Assert.DoesNotContain("status health 11\tok", lines.TakeWhile(l => !l.EndsWith("Appendix A - Detailed Report: Remaining Table Data")));
		}

		[Fact]
		public void ExcelReportHoldsTopicsRun()
		{
			NewProject();
			RunStep(STATUS, HEALTH);

			List<string> messages = Dialogs.Run(() => Call("m_mainToolsExportToExcel_Click"));

			string report = Directory.GetFiles(m_config, "Lab_*.xls").Single();
			Assert.Contains(Path.GetFileName(report) + "'", messages.Single());
			string[] lines = File.ReadAllLines(report);
			Assert.Contains("Project Name - Lab", lines);
			Assert.Contains("Step\t" + HEALTH, lines.SkipWhile(l => l != "[Sheet] SUMMARY"));
			string[] status = lines.SkipWhile(l => l != "[Sheet] STATUS CHECK").TakeWhile(l => l != "[Sheet] PLATFORM CHECK").ToArray();
			Assert.Contains("Execution Status: Step Successful", status);
			Assert.Contains("status health 12\tok", status);
		}

		[Fact]
		public void AboutShowsToolAndLicence()
		{
			string title = null, details = null;

			Dialogs.Run(() => Call("m_mainHelpAboutSCT_Click"), dialog =>
			{
				title = Get<Label>(dialog, "m_labelTMT").Text;
				details = Get<Label>(dialog, "m_labelDetails").Text;
				dialog.Close();
			});

			Assert.StartsWith("Status and Connectivity Tool ", title);
			Assert.Contains("No licence", details);
		}

		[Fact]
		public void ExitClosesForm()
		{
			Call("m_fileMenuExit_Click");

			Assert.False(m_form.Visible);
		}

		// File > New: the project dialog is answered with project Lab (or the name given), config Cfg1 and the
		// switch login (a media gateway login file is browsed for first); a dialog that stays open after OK is cancelled.
		private List<string> NewProject(string login = "", string password = "", string confirm = "", string loginFile = null, string name = "Lab")
		{
			HashSet<Form> answered = new HashSet<Form>();
			string browse = loginFile;
			return Dialogs.Run(() => Call("m_fileMenuNew_Click"), dialog =>
			{
				if (!(dialog is ProjectPropertiesForm))
				{
					// The media gateway login file is browsed for.
					if (answered.Add(dialog))
					{
						ChooseFile(dialog, loginFile);
					}
					return;
				}
				if (!answered.Add(dialog))
				{
					if (browse != null && Get<TextBox>(dialog, "m_textMediaGatewayFile").Text == loginFile)
					{
						browse = null;
						Click(Get<Button>(dialog, "m_buttonOK"));
					}
					else if (loginFile == null && login != "")
					{
						// Still open after OK: refused.
						Click(Get<Button>(dialog, "m_buttonCancel"));
					}
					return;
				}
				Get<TextBox>(dialog, "m_textProjectName").Text = name;
				WindowHelper.SelectTreeNode(Get<TreeView>(dialog, "m_treeSource"), "Lab", "Sw1", "Cfg1");
				Get<TextBox>(dialog, "m_textSwitchLogin").Text = login;
				Get<TextBox>(dialog, "m_textSwitchPassword").Text = password;
				Get<TextBox>(dialog, "m_textSwitchConfirmPassword").Text = confirm;
				Click(Get<Button>(dialog, loginFile == null ? "m_buttonOK" : "m_buttonBrowse"));
			});
		}

		private List<string> RunStep(string topic, string step)
		{
			SelectTopic(topic);
			DataGridView steps = Field<DataGridView>("m_gridSteps");
			steps.CurrentCell = steps.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == step).Cells[1];
			return Dialogs.Run(() => Call("m_mainAuditRunStep_Click"));
		}

		// The open file dialog is answered with the file. It was opened by a click that Click posted, and
		// Mono runs no other posted click until that one returns: Open is clicked by a timer of its own, so
		// that a message box it opens is answered too.
		private static void ChooseFile(Form dialog, string file)
		{
			List<Control> controls = new List<Control>();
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
			controls.OfType<ComboBox>().First(c => c.Name == "fileNameComboBox" || c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
			Button open = controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "&Open");
			System.Windows.Forms.Timer click = new System.Windows.Forms.Timer { Interval = 1 };
			click.Tick += (sender, e) =>
			{
				click.Dispose();
				open.PerformClick();
			};
			click.Start();
		}

		// Starts a run and waits until it has ended (its Cancel button is off again).
		private List<string> RunInBackground(Action start)
		{
			return Dialogs.Run(() =>
			{
				start();
				while (Field<ToolBarButton>("m_toolButtonCancel").Enabled)
				{
					Application.DoEvents();
					Thread.Sleep(10);
				}
			});
		}

		private void SelectTopic(string topic)
		{
			DataGridView topics = Field<DataGridView>("m_gridTopics");
			DataGridViewRow row = topics.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == topic);
			topics.CurrentCell = row.Cells[1];
			Call("m_gridTopics_CellClick", new DataGridViewCellEventArgs(1, row.Index));
		}

		private IEnumerable<string> StepNames()
		{
			return Field<DataGridView>("m_gridSteps").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value);
		}

		// The messages of the event log.
		private IEnumerable<string> Log()
		{
			return Field<ProjectDataset>("m_projectDataset").EventLog.Rows.Cast<DataRow>().Select(r => (string)r["Message"]);
		}

		private void ToolBarClick(string button)
		{
			Call("m_toolBar_ButtonClick", new ToolBarButtonClickEventArgs(Field<ToolBarButton>(button)));
		}

		// Clicks once the dialogs' timer tick has returned, so the message boxes the click opens are
		// answered too.
		private static void Click(Button button)
		{
			button.BeginInvoke((Action)button.PerformClick);
		}

		private T Field<T>(string name)
		{
			return Get<T>(m_form, name);
		}

		private static T Get<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		private void Call(string handler, EventArgs args = null)
		{
			MethodInfo method = typeof(SCTUIMainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
			method.Invoke(m_form, method.GetParameters().Length == 0 ? null : new object[] { m_form, args ?? EventArgs.Empty });
		}
	}
}
