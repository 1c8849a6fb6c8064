using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.ORT.ORTModel;
using Galdevia.ProVision.ORT.ORTUI;
using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.SMT.UI;
using ProVision.Tests;
using Xunit;
using static SMT.Tests.SwitchMergeSetup;

namespace ORT.Tests
{
	// The jobs of the ORT main form, each through its menu, on the ProVision tree and the template of RenumberingSetup.
	public class MainFormTests : RenumberingSetup
	{
		// The start: Main stops at the licence stand-in, which refuses.
		[Fact]
		public void StartStopsAtLicenceCheck()
		{
			MethodInfo main = typeof(ORTUIMainForm).Assembly.EntryPoint;

			string message = Dialogs.Run(() => main.Invoke(null, new object[] { new string[0] })).Single();

			Assert.Equal("ORT requires a current ProVision license!", message);
		}

		// Behind it, cancelling the create dialog ends the program.
		[Fact]
		public void CancelAtStartEndsProgram()
		{
			bool started = true;

			Dialogs.Run(() => started = Context.StartCreation(), Answer(dialog => Get<Button>(dialog, "m_buttonCancel").PerformClick()));

			Assert.False(started);
			Assert.False(Form.Visible);
		}

		// New at the start: the project of Lab/Sw1/Cfg1 from the template; its source templates are copied beside the config.
		[Fact]
		public void NewCreatesProjectFromTemplate()
		{
			Assert.Empty(CreateProject("Ren"));

			SMTDataset project = ReadProject("Ren");
			Assert.Equal(TEMPLATE, project.ProjectProperties[0].SwitchMerge);
			Assert.Equal("DeviceRenumber", project.ProjectProperties[0].ProjectType);
			Assert.Equal("Lab.prj\\Sw1.swi\\Cfg1.cfg", project.Switches[0].ConfigPath);
			Assert.Equal("Communication Manager 7.0.1 (01)", project.Switches[0].CMVersion);
			Assert.True(File.Exists(PvPath("Lab.prj", "Sw1.swi", "Template.cfg", "Template.cfg.hid")));
			Assert.True(Form.Visible);
			Assert.EndsWith("Ren", Form.Text);
			Assert.Equal("Back up the switch", Project.GetCurrentStep.Step);
		}

		// File > New replaces the open project.
		[Fact]
		public void NewFromMenuCreatesAnotherProject()
		{
			CreateProject("Ren");

			Assert.Empty(CreateProject("Ren2", () => Click("m_mainFileNew")));

			Assert.True(File.Exists(OrtPath("Ren2")));
			Assert.Equal("Ren2", Project.ProjectName);
			Assert.Equal(4, Project.ProjectDS.Steps.Count);
		}

		// The steps left out when the project is made are gone, with the topics they leave empty, whenever it is opened.
		[Fact]
		public void OnlyChosenStepsAndTheirTopicsAreKept()
		{
			CreateProject("Ren", null, 1);
			Dialogs.Run(() => Click("m_mainFileOpen"), Answer(dialog => AnswerFile(dialog, OrtPath("Ren"))));

			Assert.Equal(new[] { "Back up the switch", "Renumber Hunt Groups", "Renumbering Report" }, Project.ProjectDS.Steps.Cast<SMTDataset.StepsRow>().Select(s => s.Step));
			Assert.Equal(new[] { "Preparation", "Renumbering" }, Project.ProjectDS.Topics.Cast<SMTDataset.TopicsRow>().Select(t => t.Topic));
			Assert.Equal(new[] { "0", "2", "3" }, ReadProject("Ren").Tables[ORTConfig.SELECTED_STEP_TABLE].Rows.Cast<DataRow>().Select(r => r[0].ToString()));
		}

		// A template that is gone when OK is pressed is named; no project is made.
		[Fact]
		public void MissingTemplateIsRefused()
		{
			bool started = true;

			List<string> messages = Dialogs.Run(() => started = Context.StartCreation(), Answer(dialog =>
			{
				File.Delete(TemplatePath(TEMPLATE + ".ord"));
				Get<TextBox>(dialog, "m_textBoxProjectName").Text = "Ren";
				TreeView tree = Get<TreeView>(dialog, "m_treeViewProjects");
				tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
				Call(dialog, "m_buttonOK_Click");
				Get<Button>(dialog, "m_buttonCancel").PerformClick();
			}));

			Assert.Contains("Renumbering template Lab Renumbering does not exist!", messages.Single());
			Assert.False(File.Exists(OrtPath("Ren")));
			Assert.False(started);
		}

		// A project given as the first argument opens at the start, through the create dialog.
		[Fact]
		public void ProjectFromArgumentsOpensAtStart()
		{
			CreateProject("Ren");
			ORTAppContext context = new ORTAppContext(new[] { OrtPath("Ren") }, 0);
			ORTUIMainForm form = Get<ORTUIMainForm>(context, "m_mainForm");
			bool started = false;

			Assert.Empty(Dialogs.Run(() => started = context.StartCreation()));

			Assert.True(started);
			Assert.True(form.Visible);
			Assert.Equal("Ren", Get<ORTProject>(form, "m_project").ProjectName);
			form.Close();
		}

		[Fact]
		public void OpenLoadsProject()
		{
			CreateProject("Ren");
			CreateProject("Ren2", () => Click("m_mainFileNew"));

			Assert.Empty(Dialogs.Run(() => Click("m_mainFileOpen"), Answer(dialog => AnswerFile(dialog, OrtPath("Ren")))));

			Assert.Equal("Ren", Project.ProjectName);
			Assert.EndsWith("Ren", Form.Text);
		}

		[Fact]
		public void SaveWritesProgress()
		{
			CreateProject("Ren");
			Click("m_mainActionsAutoSave");
			Click("m_mainActionsComp");
			Assert.Equal(0, ReadProject("Ren").ProjectProperties[0].CurrentStep);

			Click("m_mainFileSave");

			Assert.Equal(1, ReadProject("Ren").ProjectProperties[0].CurrentStep);
			Assert.True(Project.Saved);
		}

		[Fact]
		public void SaveAsWritesNewFile()
		{
			CreateProject("Ren");
			string copy = Path.Combine(Root, "Copy.ort");

			Dialogs.Run(() => Click("m_mainFileSaveAs"), Answer(dialog => AnswerFile(dialog, copy)));

			Assert.Equal("Ren", ReadProject(copy).ProjectProperties[0].ProjectName);
			Assert.Equal(copy, Project.FilePath);
		}

		// File > Delete ORT Project, with its ProVision data (the project of the switch).
		[Fact]
		public void DeleteRemovesProjectAndProVisionData()
		{
			CreateProject("Ren");

			Dialogs.Run(() => Click("m_mainFileDelORTProj"), Answer(dialog =>
			{
				Get<ListView>(dialog, "m_listView").Items.Cast<ListViewItem>().Single(i => i.Text == "Ren").Selected = true;
				Get<CheckBox>(dialog, "m_checkBox").Checked = true;
				Call(dialog, "m_okButton_Click");
			}));

			Assert.False(File.Exists(OrtPath("Ren")));
			Assert.False(Directory.Exists(PvPath("Lab.prj")));
			Assert.Null(Project.ProjectName);
		}

		// File > Project Properties: the description is changed and, with Auto Save on, saved.
		[Fact]
		public void ProjectPropertiesAreSaved()
		{
			CreateProject("Ren");
			string[] config = null;

			Dialogs.Run(() => Click("m_mainFileProjectProperties"), Answer(dialog =>
			{
				TreeNode project = Get<TreeView>(dialog, "m_treeViewProjects").Nodes[0];
				config = new[] { project.Text, project.Nodes[0].Text, project.Nodes[0].Nodes[0].Text };
				Get<TextBox>(dialog, "m_textBoxDescription").Text = "Renumbered";
				Call(dialog, "m_buttonOK_Click");
			}));

			Assert.Equal(new[] { "Lab", "Sw1", "Cfg1" }, config);
			Assert.Equal("Renumbered", ReadProject("Ren").ProjectProperties[0].Description);
		}

		[Fact]
		public void ExitClosesWindow()
		{
			CreateProject("Ren");

			Click("m_mainFileExit");

			Assert.False(Form.Visible);
		}

		// View > Switch Windows, Detail and Summary Event Log; the choice of log is kept for the next start.
		[Fact]
		public void ViewSwitchesWindowsAndEventLog()
		{
			CreateProject("Ren");
			DataGrid topics = Get<DataGrid>(Form, "m_gridTopics");
			BindingSource log = Get<BindingSource>(Form, "m_gridEventLogBindingSource");
			DockStyle dock = topics.Dock;

			Click("m_mainViewSwap");
			Click("m_mainViewDEL");

			Assert.NotEqual(dock, topics.Dock);
			Assert.Null(log.Filter);
			Click("m_mainViewSEL");
			Assert.Equal("Summary = 'true'", log.Filter);
			Assert.Equal("Summary Event Log", Get<DataGrid>(Form, "m_gridEventLog").CaptionText);
			Form.Close();
			Assert.Equal("False", ORTConfig.ORTRegKey.GetValue("DetailedEventLog"));
		}

		// Actions > Complete: the manual first step is done.
		[Fact]
		public void CompleteFinishesManualStep()
		{
			CreateProject("Ren");

			Click("m_mainActionsComp");

			Assert.Equal(1, Project.CurrentStepNo);
			Assert.Contains(Project.ProjectDS.EventLog.Cast<SMTDataset.EventLogRow>(), e => e.Description == "Manually completed.");
		}

		// Actions > Run Next: the capacity step counts the switch's hunt groups against its capacity.
		[Fact]
		public void RunNextRunsStepAndReports()
		{
			CreateProject("Ren");
			Click("m_mainActionsComp");

			Dialogs.Run(() => Click("m_mainActionsRunNext"));

			Assert.Equal(2, Project.CurrentStepNo);
			Assert.Equal(new object[] { "Group Number, 3", "3", "8000" }, Project.ProjectDS.Tables["Hunt Group Capacity"].Rows[0].ItemArray);
		}

		// Actions > Run All, topic by topic: the mapping step asks for the hunt groups' new numbers (the switch's own table
		// can be edited), which are written to the config, and the renumbering report is saved.
		[Fact]
		public void RunAllRenumbersHuntGroups()
		{
			CreateProject("Ren");
			Click("m_mainActionsComp");
			Dialogs.Run(() => Click("m_mainActionsRunAll"));
			Assert.Equal(2, Project.CurrentStepNo);
			bool editable = false;

			Dialogs.Run(() => Click("m_mainActionsRunAll"), Answer(dialog =>
			{
				editable = Get<DataView>(dialog, "m_dataView").AllowEdit;
				foreach (DataRowView row in Get<DataView>(dialog, "m_dataView"))
					row.Row["New Value"] = (int.Parse((string)row["Old Value"]) + 10).ToString();
				Call(dialog, "m_buttonOK_Click");
			}));

			Assert.True(editable);
			Assert.True(Project.IsComplete);
			Assert.Equal(new[] { "11", "12", "13" }, HuntGroups());
			string report = Directory.GetFiles(ReportsPath("Ren"), "*.xls").Single();
			Assert.Contains(File.ReadAllLines(report), line => line.StartsWith("Lab - Sw1\thunt-group\tGroup Number"));
		}

		// Actions > Expert Mode (on at first): only then can a step be overridden or unchecked; Auto Step Mode is handed to the
		// project.
		[Fact]
		public void ExpertAndAutoStepModes()
		{
			CreateProject("Ren");
			Click("m_mainActionsComp");
			Assert.True(Get<ToolStripMenuItem>(Form, "m_mainActionsOverride").Enabled);

			Click("m_mainActionsExpertMode");
			Click("m_mainActionsAutoStepMode");

			Assert.False(Get<ToolStripMenuItem>(Form, "m_mainActionsOverride").Enabled);
			Assert.False(Get<ToolStripMenuItem>(Form, "m_mainActionsUncheck").Enabled);
			Assert.False(Project.AutoStepMode);
			Click("m_mainActionsAutoStepMode");
			Assert.True(Project.AutoStepMode);
		}

		// Auto Step Mode (on at first) skips a step meant for other platforms than the switch's (S8800_Duplex).
		[Fact]
		public void AutoStepModeSkipsStepsOfOtherPlatforms()
		{
			CreateProject("Ren");
			Project.ProjectDS.Steps[1]["SourcePlatforms"] = "S8300D";

			Click("m_mainActionsComp");

			Assert.Equal(2, Project.CurrentStepNo);
			Assert.Contains(Project.ProjectDS.EventLog.Cast<SMTDataset.EventLogRow>(), e => e.Description.StartsWith("Skipped this step"));
		}

		// Actions > Override: the current step is marked done without running.
		[Fact]
		public void OverrideCompletesStepWithoutRunning()
		{
			CreateProject("Ren");
			Click("m_mainActionsComp");

			Click("m_mainActionsOverride");

			Assert.Equal(2, Project.CurrentStepNo);
			Assert.False(Project.ProjectDS.Tables.Contains("Hunt Group Capacity"));
		}

		// Actions > Uncheck Last: the last done step is open again.
		[Fact]
		public void UncheckLastReopensStep()
		{
			CreateProject("Ren");
			Click("m_mainActionsComp");

			Click("m_mainActionsUncheck");

			Assert.Equal(0, Project.CurrentStepNo);
			Assert.False(Project.ProjectDS.Steps[0].State);
		}

		// Actions > Auto Save (on at first): the project is saved after each step; off, it is left unsaved.
		[Fact]
		public void AutoSaveSavesAfterEachStep()
		{
			CreateProject("Ren");
			Click("m_mainActionsComp");
			Assert.Equal(1, ReadProject("Ren").ProjectProperties[0].CurrentStep);

			Click("m_mainActionsAutoSave");
			Click("m_mainActionsOverride");

			Assert.Equal(1, ReadProject("Ren").ProjectProperties[0].CurrentStep);
			Assert.False(Project.Saved);
		}

		// Actions > Current Step: the steps list goes back to the current step.
		[Fact]
		public void CurrentStepSelectsCurrentStep()
		{
			CreateProject("Ren");
			Get<BindingSource>(Form, "m_gridTopicsBindingSource").Position = 2;
			Assert.False(Get<bool>(Form, "m_isCurrentStep"));

			Click("m_mainActionsCurrentStep");

			Assert.True(Get<bool>(Form, "m_isCurrentStep"));
		}

		// Renumbering > Old/New Mapping: the mappings made so far, each shown in the mapping editor, read only.
		[Fact]
		public void OldNewMappingShowsMappings()
		{
			CreateProject("Ren");
			Project.ProjectDS.AddMappingTable(MappingTable.GetMappingTableName("Renumber Hunt Groups", "Lab - Sw1")).AddRow("1", "21");
			string[] listed = null;
			DataView shown = null;

			OpenRenumberingMenu();
			Dialogs.Run(() => Click("m_mainRenumberOldNewMapping"), Answer(dialog =>
			{
				if (dialog is ORTSelectNewOldMappingForm)
				{
					listed = Get<ListBox>(dialog, "m_listBoxForm").Items.Cast<string>().ToArray();
					Call(dialog, "m_buttonOK_Click");
					dialog.Close();
				}
				else
				{
					shown = Get<DataView>(dialog, "m_dataView");
					dialog.Close();
				}
			}));

			Assert.Equal(new[] { "Renumber Hunt Groups" }, listed);
			Assert.Equal("21", shown[0]["New Value"]);
			Assert.False(shown.AllowEdit);
		}

		// Renumbering > View Renumbering Progress Report and View Renumbering Report: the report as it stands, and as saved.
		[Fact]
		public void RenumberingReportsAreShown()
		{
			CreateProject("Ren", null, 1);
			Click("m_mainActionsComp");
			Dialogs.Run(() => Click("m_mainActionsRunNext"), Answer(dialog =>
			{
				Get<DataView>(dialog, "m_dataView")[0].Row["New Value"] = "7";
				Call(dialog, "m_buttonOK_Click");
			}));
			OpenRenumberingMenu();

			Dialogs.Run(() => Click("m_mainRenumberRPReport"));

			Assert.Contains(File.ReadAllLines(Path.Combine(Path.GetTempPath(), "PVN", "PEV", "Renumbering Report.xls")), line => line.StartsWith("Lab - Sw1\thunt-group"));
			Dialogs.Run(() => Click("m_mainActionsRunNext"));
			string saved = Directory.GetFiles(ReportsPath("Ren"), "*.xls").Single();
			OpenRenumberingMenu();
			Assert.Empty(Dialogs.Run(() => Click("m_mainRenumberRreport"), Answer(dialog => AnswerFile(dialog, saved))));
		}

		// Renumbering > View Estimate Component Reports: the capacity report is listed and written out.
		[Fact]
		public void EstimateComponentReportsAreShown()
		{
			CreateProject("Ren");
			Click("m_mainActionsComp");
			Dialogs.Run(() => Click("m_mainActionsRunNext"));
			string[] components = null;
			OpenRenumberingMenu();

			Dialogs.Run(() => Click("m_viewEstimateReportMenuItem"), Answer(dialog =>
			{
				components = Get<ListBox>(dialog, "m_listBoxReports").Items.Cast<string>().ToArray();
				Call(dialog, "m_buttonDisplay_Click");
				dialog.Close();
			}));

			Assert.Equal(new[] { "Hunt Group Capacity" }, components);
			Assert.Contains(File.ReadAllLines(Path.Combine(Path.GetTempPath(), "PVN", "PEV", "Hunt Group Capacity.xls")), line => line == "Group Number, 3\t3\t8000");
		}

		// Help > Contents: the help file is not in the tree, so it says where it looked.
		[Fact]
		public void HelpContentsSaysWhereHelpIsLooked()
		{
			CreateProject("Ren");

			List<string> messages = Dialogs.Run(() =>
			{
				Click("m_mainHelpContents");
				System.Threading.Thread.Sleep(500);
				Application.DoEvents();
			});

			Assert.Contains(messages, m => m.Contains(ORTConfig.ORTHelpPath));
		}

		// Help > About: the licence details.
		[Fact]
		public void AboutShowsLicenceDetails()
		{
			CreateProject("Ren");
			string details = null;

			Dialogs.Run(() => Click("m_mainHelpAbout"), Answer(dialog =>
			{
				details = Get<Label>(dialog, "m_labelDetails").Text;
				dialog.Close();
			}));

			Assert.Contains("No licence", details);
		}

		private string ReportsPath(string project)
		{
			return Path.Combine(Root, "appdata", "Data", "ORT", "Reports", project, "Renumbering");
		}

		// Opening the Renumbering menu enables the items that have something to show.
		private void OpenRenumberingMenu()
		{
			Call(Form, "m_mainRenumbering_Select");
		}

		private SMTDataset ReadProject(string nameOrPath)
		{
			SMTDataset project = new SMTDataset();
			project.EnforceConstraints = false;
			project.ReadXml(nameOrPath.EndsWith(".ort") ? nameOrPath : OrtPath(nameOrPath), XmlReadMode.InferSchema);
			return project;
		}
	}
}
