using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.SMT.Model;
using Galdevia.ProVision.SMT.UI;
using ProVision.Tests;
using Xunit;
using Form = System.Windows.Forms.Form;

namespace SMT.Tests
{
	// The jobs of the SMT main form, each through its menu, on the ProVision tree and the switch merge of SwitchMergeSetup.
	public class MainFormTests : SwitchMergeSetup
	{
		private SMTProject Project
		{
			get { return Get<SMTProject>(Form, "m_project"); }
		}

		// The start: Main stops at the licence stand-in, which refuses.
		[Fact]
		public void StartStopsAtLicenceCheck()
		{
			MethodInfo main = typeof(SMTUIMainForm).Assembly.EntryPoint;

			string message = Dialogs.Run(() => main.Invoke(null, new object[] { new string[0] })).Single();

			Assert.Equal("SMT requires a current ProVision license!", message);
		}

		// File > New > Merge Project: a merge of Lab/Sw1 (core) and Lab/Sw2 into a new ProVision project.
		[Fact]
		public void NewMergeProjectBuildsTargetProject()
		{
			Assert.Empty(CreateMergeProject("Merged", "m_mainFileNewMP"));

			SMTDataset project = ReadProject("Merged");
			Assert.Equal("Merge", project.ProjectProperties[0].ProjectType);
			Assert.Equal("Lab - Sw1", project.ProjectProperties[0].CoreSwitch);
			Assert.Equal(new[] { "Target Switch", "Sw1", "Sw2" }, project.Switches.Cast<SMTDataset.SwitchesRow>().Select(s => s.SwitchName));
			Assert.True(File.Exists(PvPath("Merged.prj", "Lab - Sw2.swi", "Cfg1.cfg", "hunt-group.tbl")));
			Assert.True(File.Exists(PvPath("Merged.prj", "Lab - Sw2.swi", "Lab - Sw2.swi.hid")));
			Assert.Contains("Type=" + VERSION, File.ReadAllLines(PvPath("Merged.prj", "Target Switch.swi", "Target Switch.swi.hid")));
			Assert.True(Get<ToolStripMenuItem>(Form, "m_mainMerge").Enabled);
		}

		// File > New > Estimate Project: as a merge, and the target switch gets the target templates.
		[Fact]
		public void NewEstimateProjectCopiesTargetTemplates()
		{
			Assert.Empty(CreateMergeProject("Est", "m_mainFileNewEMR"));

			Assert.Equal("Estimate", ReadProject("Est").ProjectProperties[0].ProjectType);
			Assert.True(File.Exists(PvPath("Est.prj", "Target Switch.swi", "SMT Template.cfg", "SMT Template.cfg.hid")));
		}

		// File > New > Retrieve Source for Estimate: a project of one switch, which gets the source templates.
		[Fact]
		public void NewRetrieveForEstimateCopiesSourceTemplates()
		{
			Assert.Empty(CreateRetrieveProject("Ret", () => Click("m_mainFileNewESR")));

			SMTDataset project = ReadProject("Ret");
			Assert.Equal("Retrieve", project.ProjectProperties[0].ProjectType);
			Assert.Equal("Lab.prj\\Sw1.swi\\Cfg1.cfg", project.Switches[0].ConfigPath);
			Assert.True(File.Exists(PvPath("Lab.prj", "Sw1.swi", "SMT Template.cfg", "SMT Template.cfg.hid")));
			Assert.False(Get<ToolStripMenuItem>(Form, "m_mainMerge").Enabled);
		}

		// The toolbar's New drop-down: Retrieve Source for Merge.
		[Fact]
		public void NewRetrieveForMergeFromToolbar()
		{
			Assert.Empty(CreateRetrieveProject("RetM", () => Get<MenuItem>(Form, "m_mainFileNewRSPDD").PerformClick()));

			Assert.Equal("Migration", ReadProject("RetM").ProjectProperties[0].ProjectType);
		}

		[Fact]
		public void OpenLoadsProject()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
			CreateRetrieveProject("Ret", () => Click("m_mainFileNewESR"));

			Assert.Empty(Dialogs.Run(() => Click("m_mainFileOpen"), Answer(dialog => AnswerFile(dialog, SmtPath("Merged")))));

			Assert.Equal("Merged", Project.ProjectName);
			Assert.Equal(3, Project.SourceDevices.Count + Project.TargetDevices.Count);
			Assert.Equal("Back up the source switches", Project.GetCurrentStep.Step);
			Assert.EndsWith("Merged", Form.Text);
		}

		[Fact]
		public void SaveWritesProgress()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
			Click("m_mainActionsAutoSave");
			Click("m_mainActionsComp");
			Assert.Equal(0, ReadProject("Merged").ProjectProperties[0].CurrentStep);

			Click("m_mainFileSave");

			Assert.Equal(1, ReadProject("Merged").ProjectProperties[0].CurrentStep);
			Assert.True(Project.Saved);
		}

		[Fact]
		public void SaveAsWritesNewFile()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
			string copy = Path.Combine(Root, "Copy.smt");

			Dialogs.Run(() => Click("m_mainFileSaveAs"), Answer(dialog => AnswerFile(dialog, copy)));

			Assert.Equal("Merged", ReadProject(copy).ProjectProperties[0].ProjectName);
			Assert.Equal(copy, Project.FilePath);
		}

		// File > Delete SMT Project, with its ProVision data.
		[Fact]
		public void DeleteRemovesProjectAndProVisionData()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");

			Dialogs.Run(() => Click("m_mainFileDelSMTProj"), Answer(dialog =>
			{
				ListView list = Get<ListView>(dialog, "m_listView");
				list.Items.Cast<ListViewItem>().Single(i => i.Text == "Merged").Selected = true;
				Get<CheckBox>(dialog, "m_checkBox").Checked = true;
				Call(dialog, "m_okButton_Click");
			}));

			Assert.False(File.Exists(SmtPath("Merged")));
			Assert.False(Directory.Exists(PvPath("Merged.prj")));
			Assert.Null(Project.ProjectName);
		}

		// File > Form Properties: the forms of the switch merge, by merge rule, and the properties of the chosen one.
		[Fact]
		public void FormPropertiesShowsForms()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
			string[] forms = null;
			DataView shown = null;

			Dialogs.Run(() => Click("m_mainFileFormProp"), Answer(dialog =>
			{
				forms = Get<ListBox>(dialog, "m_listBoxShow").Items.Cast<string>().ToArray();
				shown = (DataView)Get<DataGrid>(dialog, "m_dataGridFormProp").DataSource;
				dialog.Close();
			}));

			Assert.Equal(new[] { "feature-access-codes", "hunt-group" }, forms);
			Assert.Equal("CoreWins,Candidate_X_Wins,IgnoreAll", shown[0]["MergeOptions"]);
		}

		// File > Project Properties: the switches of the project are shown, the description can be changed.
		[Fact]
		public void ProjectPropertiesChangesDescription()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
			string[] sources = null;

			Dialogs.Run(() => Click("m_mainFileProjProp"), Answer(dialog =>
			{
				sources = Get<TreeView>(dialog, "m_treeViewSource").Nodes.Cast<TreeNode>().Select(n => n.Nodes[0].Text).ToArray();
				Get<TextBox>(dialog, "m_textBoxDescription").Text = "Two labs";
				Call(dialog, "m_buttonOk_Click");
			}));

			Assert.Equal(new[] { "Sw1", "Sw2" }, sources);
			Assert.Equal("Two labs", Project.ProjectDS.ProjectProperties[0].Description);
		}

		[Fact]
		public void ExitClosesWindow()
		{
			Click("m_mainFileExit");

			Assert.False(Form.Visible);
		}

		// View > Switch Windows, Detail and Summary Event Log; the choice of log is kept for the next start.
		[Fact]
		public void ViewSwitchesWindowsAndEventLog()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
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
			Assert.Equal("False", SMTConfig.SMTRegKey.GetValue("DetailedEventLog"));
		}

		// Actions > Complete: the manual first step is done.
		[Fact]
		public void CompleteFinishesManualStep()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");

			Click("m_mainActionsComp");

			Assert.Equal(1, Project.CurrentStepNo);
			Assert.True(Project.ProjectDS.Steps[0].State);
			Assert.Contains(Project.ProjectDS.EventLog.Cast<SMTDataset.EventLogRow>(), e => e.Description == "Manually completed.");
		}

		// Actions > Run Next: the capacity step counts the hunt groups of both switches against the target's capacity.
		[Fact]
		public void RunNextRunsStepAndReports()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
			Click("m_mainActionsComp");

			Dialogs.Run(() => Click("m_mainActionsRunNext"));

			Assert.Equal(2, Project.CurrentStepNo);
			DataTable report = Project.ProjectDS.Tables["Hunt Group Capacity"];
			Assert.Equal(new object[] { "Group Number, 3", "Group Number, 3", "6", "8000" }, report.Rows[0].ItemArray);
		}

		// Run Next with Auto Save on saves the project after the step: the report keeps only its own rows (the blank row that
		// closes it in the file is not added to it).
		[Fact]
		public void AutoSaveKeepsReportRows()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
			Click("m_mainActionsComp");

			Dialogs.Run(() => Click("m_mainActionsRunNext"));

			Assert.True(Project.Saved);
			Assert.Equal(new object[] { "Group Number, 3" }, Project.ProjectDS.Tables["Hunt Group Capacity"].Rows.Cast<DataRow>().Select(r => r[0]));
		}

		// Actions > Run All, topic by topic: the estimate's steps; then the merge's: the mapping step asks for new numbers of
		// Sw2's hunt groups 2 and 3 (Sw1, the core, keeps its numbers), the feature access codes are taken from the core
		// switch, and the merge report is written.
		[Fact]
		public void RunAllMergesSwitches()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
			Click("m_mainActionsComp");

			Dialogs.Run(() => Click("m_mainActionsRunAll"));
			Assert.Equal(3, Project.CurrentStepNo);
			Dialogs.Run(() => Click("m_mainActionsRunAll"), Answer(dialog =>
			{
				Get<ListBox>(dialog, "m_listBoxSwitches").SelectedIndex = 1;
				foreach (DataRowView row in Get<DataView>(dialog, "m_dataView"))
					row.Row["New Value"] = (string)row["Old Value"] == "4" ? "4" : (int.Parse((string)row["Old Value"]) + 3).ToString();
				Call(dialog, "m_buttonOK_Click");
			}));

			Assert.True(Project.IsComplete);
			Assert.Equal(new[] { "1", "2", "3" }, ReadForm(PvPath("Merged.prj", "Lab - Sw1.swi", "Cfg1.cfg", "hunt-group.tbl"), GROUP_NUMBER));
			Assert.Equal(new[] { "5", "6", "4" }, ReadForm(PvPath("Merged.prj", "Lab - Sw2.swi", "Cfg1.cfg", "hunt-group.tbl"), GROUP_NUMBER));
			Assert.Equal(new[] { "*Sw1" }, ReadForm(PvPath("Merged.prj", "Target Switch.swi", "Target Config.cfg", "feature-access-codes.tbl"), 0x00010000));
			Assert.Single(Directory.GetFiles(ReportsPath("Merged", "Estimate"), "*.xls"));
			Assert.Single(Directory.GetFiles(ReportsPath("Merged", "Merge"), "*.xls"));
		}

		// Actions > Expert Mode (on at first): only then can a step be overridden or unchecked; Auto Step Mode is handed to the
		// project.
		[Fact]
		public void ExpertAndAutoStepModes()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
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

		// Actions > Override: the current step is marked done without running.
		[Fact]
		public void OverrideCompletesStepWithoutRunning()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
			Click("m_mainActionsComp");

			Click("m_mainActionsOverride");

			Assert.Equal(2, Project.CurrentStepNo);
			Assert.False(Project.ProjectDS.Tables.Contains("Hunt Group Capacity"));
		}

		// Actions > Uncheck Last: the last done step is open again.
		[Fact]
		public void UncheckLastReopensStep()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
			Click("m_mainActionsComp");

			Click("m_mainActionsUncheck");

			Assert.Equal(0, Project.CurrentStepNo);
			Assert.False(Project.ProjectDS.Steps[0].State);
		}

		// Actions > Auto Save (on at first): the project is saved after each step; off, it is left unsaved.
		[Fact]
		public void AutoSaveSavesAfterEachStep()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
			Click("m_mainActionsComp");
			Assert.Equal(1, ReadProject("Merged").ProjectProperties[0].CurrentStep);

			Click("m_mainActionsAutoSave");
			Click("m_mainActionsOverride");

			Assert.Equal(1, ReadProject("Merged").ProjectProperties[0].CurrentStep);
			Assert.False(Project.Saved);
		}

		// Actions > Current Step: the steps list goes back to the current step.
		[Fact]
		public void CurrentStepSelectsCurrentStep()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
			Get<BindingSource>(Form, "m_gridTopicsBindingSource").Position = 2;
			Assert.False(Get<bool>(Form, "m_isCurrentStep"));

			Click("m_mainActionsCurrentStep");

			Assert.True(Get<bool>(Form, "m_isCurrentStep"));
		}

		// Merge > Merge Rules: Sw2's feature access codes are chosen instead of the core's; Display writes the rules out.
		[Fact]
		public void MergeRulesChangesRuleAndExports()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");

			Dialogs.Run(() => Click("m_mainMergeMR"), Answer(dialog =>
			{
				ListBox forms = Get<ListBox>(dialog, "m_listBoxShow");
				forms.SelectedItem = "feature-access-codes";
				Get<RadioButton>(dialog, "m_radioButtonAlternativeMR").Checked = true;
				ComboBox rules = Get<ComboBox>(dialog, "m_comboBoxAlternativeMR");
				rules.SelectedItem = rules.Items.Cast<string>().Single(r => r.Contains("Sw2"));
				Call(dialog, "m_buttonApply_Click");
				Call(dialog, "m_buttonDisplay_Click");
				dialog.Close();
			}));

			MergeRule rule = Project.ProjectDS.GetMergeRule("feature-access-codes");
			Assert.Equal("CandidateWins", rule.SelectedRule);
			Assert.Equal("Lab - Sw2", rule.SwitchName);
			Assert.Contains(File.ReadAllLines(Path.Combine(Path.GetTempPath(), "PVN", "PEV", "MergeRule.xls")), line => line.StartsWith("feature-access-codes\tCandidate_Lab - Sw2_Wins"));
		}

		// Merge > Old/New Mapping: each mapping with tables opens the editor its validation names.
		[Fact]
		public void OldNewMappingOpensEditorOfMapping()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
			SMTProjectDataset ds = Project.ProjectDS;
			foreach (string mapping in new[] { "Renumber Hunt Groups", "Skilled Hunt Groups" })
			{
				foreach (string sw in new[] { "Lab - Sw1", "Lab - Sw2" })
				{
					ds.AddMappingTable(MappingTable.GetMappingTableName(mapping, sw)).AddRow("2", "2");
				}
			}
			ds.MappingValidations.Rows.Add("hunt-group", "Skilled Hunt Groups", "SkilledMapping");
			ds.AddMappingTable("circuit-packs mapping").AddRow("01A01", "01A02");
			ds.MappingValidations.Rows.Add("circuit-packs", "circuit-packs mapping", "DupNotAllowed");
			List<string> editors = new List<string>();
			string[] listed = null;

			OpenMergeMenu();
			Dialogs.Run(() => Click("m_mainMergeNewOldMapping"), Answer(dialog =>
			{
				if (dialog is SelectNewOldMappingForm)
				{
					ListBox mappings = Get<ListBox>(dialog, "m_listBoxForm");
					listed = mappings.Items.Cast<string>().ToArray();
					for (int i = 0; i < listed.Length; i++)
					{
						mappings.SelectedIndex = i;
						Call(dialog, "m_buttonOK_Click");
					}
					dialog.Close();
				}
				else
				{
					editors.Add(dialog.GetType().Name + ":" + Get<ListBox>(dialog, "m_listBoxSwitches").Items.Count);
					dialog.Close();
				}
			}));

			Assert.Equal(new[] { "circuit-packs mapping", "Renumber Hunt Groups", "Skilled Hunt Groups" }, listed);
			Assert.Equal(new[] { "OldNewCircuitPackMappingForm:1", "NewOldMappingForm:2", "NewOldPartialMappingForm:2" }, editors);
		}

		// Merge > Specify Extension Ranges: the ranges the merge takes new extensions from; a range that is not one is refused.
		[Fact]
		public void SpecifyExtensionRangesKeepsValidRanges()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
			SMTProjectDataset ds = Project.ProjectDS;

			List<string> messages = Dialogs.Run(() => Click("m_SpecifyExtRangesMenu"), Answer(dialog =>
			{
				DataRow wrong = ds.ExtRanges.Rows.Add("5999", "500");
				Call(dialog, "m_buttonOK_Click");
				wrong.Delete();
				ds.ExtRanges.Rows.Add("5000", "5999");
				Call(dialog, "m_buttonOK_Click");
			}));

			Assert.Contains("The range 5999 - 500 is not valid.", messages.Single());
			System.Web.UI.Pair range = (System.Web.UI.Pair)((SMTSwitch)Project.SourceDevices[0]).GetAvailableExtRanges().Cast<object>().Single();
			Assert.Equal("5000", range.First);
			Assert.Equal("5999", range.Second);
			Assert.False(Project.Saved);
		}

		// Merge > View Estimate Component Reports and View Estimate Report: the estimate's reports are written and opened.
		[Fact]
		public void EstimateReportsAreShown()
		{
			CreateMergeProject("Est", "m_mainFileNewEMR");
			Click("m_mainActionsComp");
			Dialogs.Run(() => Click("m_mainActionsRunNext"));
			string[] components = null;
			OpenMergeMenu();

			Dialogs.Run(() => Click("m_mainMergeViewCP"), Answer(dialog =>
			{
				components = Get<ListBox>(dialog, "m_listBoxReports").Items.Cast<string>().ToArray();
				Call(dialog, "m_buttonDisplay_Click");
				dialog.Close();
			}));

			Assert.Equal(new[] { "Hunt Group Capacity" }, components);
			Assert.Contains(File.ReadAllLines(Path.Combine(Path.GetTempPath(), "PVN", "PEV", "Hunt Group Capacity.xls")), line => line == "Group Number, 3\tGroup Number, 3\t6\t8000");
			Dialogs.Run(() => Click("m_mainActionsRunNext"));
			string estimate = Directory.GetFiles(ReportsPath("Est", "Estimate"), "*.xls").Single();
			Assert.Contains(File.ReadAllLines(estimate), line => line == "Hunt Group Capacity - Passed!");
			OpenMergeMenu();
			Assert.Empty(Dialogs.Run(() => Click("m_mainMergeViewER"), Answer(dialog => AnswerFile(dialog, estimate))));
		}

		// Merge > View Merge Progress Report and View Merge Report: the merge report, by page and as saved.
		[Fact]
		public void MergeReportsAreShown()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
			Click("m_mainActionsComp");
			Click("m_mainActionsOverride");
			Click("m_mainActionsOverride");
			Dialogs.Run(() => Click("m_mainActionsRunNext"), Answer(dialog => Call(dialog, "m_buttonOK_Click")));
			OpenMergeMenu();

			Dialogs.Run(() => Click("m_mainMergeVMPR"));

			Assert.Contains(File.ReadAllLines(Path.Combine(Path.GetTempPath(), "PVN", "PEV", "Merge Report.xls")), line => line.Contains("Renumber Hunt Groups"));
			Dialogs.Run(() => Click("m_mainActionsRunAll"));
			string saved = Directory.GetFiles(ReportsPath("Merged", "Merge"), "*.xls").Single();
			OpenMergeMenu();
			Assert.Empty(Dialogs.Run(() => Click("m_mainMergeViewMR"), Answer(dialog => AnswerFile(dialog, saved))));
		}

		// Tools > Archive and Restore: the project, its ProVision project and reports in one .sma, and back.
		[Fact]
		public void ArchiveAndRestoreProject()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
			string archive = Path.Combine(Root, "Merged.sma");

			Dialogs.Run(() => Click("m_mainToolsArchive"), Answer(dialog =>
			{
				if (dialog.GetType().Name == "ArchiveWarning")
					Get<Button>(dialog, "m_btnYes").PerformClick();
				else
					AnswerFile(dialog, archive);
			}));
			string entries = Encoding.ASCII.GetString(File.ReadAllBytes(archive));
			Assert.Contains("Merged.smt", entries);
			Assert.Contains("Merged.prj/Lab - Sw2.swi/Cfg1.cfg/hunt-group.tbl", entries);

			Directory.Delete(PvPath("Merged.prj"), true);
			File.Delete(SmtPath("Merged"));
			Dialogs.Run(() => Click("m_mainToolsRestore"), Answer(dialog =>
			{
				if (dialog is ArchivedMergeProjectPropertiesForm)
					Call(dialog, "m_buttonOk_Click");
				else
					AnswerFile(dialog, archive);
			}));

			Assert.True(File.Exists(PvPath("Merged.prj", "Lab - Sw2.swi", "Cfg1.cfg", "hunt-group.tbl")));
			Assert.Equal("Merged", Project.ProjectName);
			Assert.Equal(SmtPath("Merged"), Project.FilePath);
		}

		// Tools > Restore of a file that is no archive says so.
		[Fact]
		public void RestoreOfBadArchiveSaysWhy()
		{
			string archive = Path.Combine(Root, "Bad.sma");
			File.WriteAllText(archive, "no archive");

			List<string> messages = Dialogs.Run(() => Click("m_mainToolsRestore"), Answer(dialog => AnswerFile(dialog, archive)));

			Assert.StartsWith("The unzip process failed", messages.Single());
			Assert.Null(Project.ProjectName);
		}

		// Tools > ProVision starts the ProVision program the settings name.
		[Fact]
		public void ToolsProVisionStartsProVision()
		{
			string started = Path.Combine(Root, "started");
			string program = Path.Combine(Root, "ProVision.sh");
			File.WriteAllText(program, "#!/bin/sh\ntouch '" + started + "'\n");
			System.Diagnostics.Process.Start("chmod", "+x '" + program + "'").WaitForExit();
			BaseConfig.PVRegKey.SetValue("PVExe", program);

			Click("m_mainToolsProVision");

			for (int i = 0; i < 50 && !File.Exists(started); i++)
				System.Threading.Thread.Sleep(100);
			Assert.True(File.Exists(started));
		}

		// Help > Contents: the help file is not in the tree, so it says where it looked.
		[Fact]
		public void HelpContentsSaysWhereHelpIsLooked()
		{
			List<string> messages = Dialogs.Run(() =>
			{
				Click("m_mainHelpContents");
				System.Threading.Thread.Sleep(500);
				Application.DoEvents();
			});

			Assert.Contains(messages, m => m.Contains(SMTConfig.SMTHelpPath));
		}

		// Help > About: the licence details.
		[Fact]
		public void AboutShowsLicenceDetails()
		{
			string details = null;

			Dialogs.Run(() => Click("m_mainHelpAbout"), Answer(dialog =>
			{
				details = Get<Label>(dialog, "m_labelDetails").Text;
				dialog.Close();
			}));

			Assert.Contains("No licence", details);
		}

		private string ReportsPath(string project, string kind)
		{
			return Path.Combine(Root, "appdata", "Data", "SMT", "Reports", project, kind);
		}

		// Opening the Merge menu enables the items that have something to show.
		private void OpenMergeMenu()
		{
			Call(Form, "m_mainMerge_Select");
		}

		private SMTDataset ReadProject(string nameOrPath)
		{
			SMTDataset project = new SMTDataset();
			project.EnforceConstraints = false;
			project.ReadXml(nameOrPath.EndsWith(".smt") ? nameOrPath : SmtPath(nameOrPath));
			return project;
		}
	}
}
