using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Galdevia.ProVision.CMSFCE.Data;
using Galdevia.ProVision.CMSFCE.Model;
using Galdevia.ProVision.CMSFCE.UI;
using Galdevia.ProVision.Common.CommonData;
using ProVision.Tests;
using Xunit;
using static SMT.Tests.SwitchMergeSetup;
using Form = System.Windows.Forms.Form;

namespace CMSFCE.Tests
{
	// The jobs of the CMS-FCE main form, each through its menu, on the ProVision tree and the CMS merge of CmsMergeSetup.
	public class MainFormTests : CmsMergeSetup
	{
		private CMSFCEProject Project
		{
			get { return Get<CMSFCEProject>(Form, "m_project"); }
		}

		// The start: Main stops at the licence stand-in, which refuses.
		[Fact]
		public void StartStopsAtLicenceCheck()
		{
			MethodInfo main = typeof(CMSFCEUIMainForm).Assembly.EntryPoint;

			string message = Dialogs.Run(() => main.Invoke(null, new object[] { new string[0] })).Single();

			Assert.Equal("CMSFCE requires a current ProVision license!", message);
		}

		// File > New > Retrieve Source ACD for Estimate: a project of one CMS config, which gets the source templates.
		[Fact]
		public void NewRetrieveSourceCopiesSourceTemplates()
		{
			Assert.Empty(CreateRetrieveProject("Ret", "CMS2", () => Click("m_mainFileNewESR")));

			CMSFCEDataset project = ReadProject("Ret");
			Assert.Equal("Retrieve", project.ProjectProperties[0].ProjectType);
			Assert.Equal("Lab.prj\\CMS2.sai\\Cfg1.cfg", project.CMSs[0].ConfigPath);
			Assert.True(File.Exists(PvPath("Lab.prj", "CMS2.sai", "CMS Template.cfg", "CMS Template.cfg.hid")));
			Assert.Equal("Verify the CMS", Project.GetCurrentStep.Step);
			Assert.False(Get<ToolStripMenuItem>(Form, "m_mainMerge").Enabled);
		}

		// The toolbar's New drop-down: Retrieve Target ACD for Estimate takes only a CMS of the latest version.
		[Fact]
		public void NewRetrieveTargetTakesLatestCmsOnly()
		{
			string title = null;
			bool refusedCanBeTaken = true;
			List<string> messages = Dialogs.Run(() => Get<MenuItem>(Form, "m_mainFileNewEMRDD").PerformClick(), Answer(dialog =>
			{
				title = dialog.Text;
				Get<TextBox>(dialog, "m_textBoxProjectName").Text = "Target";
				Call(dialog, "m_textBoxProjectName_Leave");
				TreeView tree = Get<TreeView>(dialog, "m_treeViewProjects");
				SelectConfig(tree, "CMS2");
				refusedCanBeTaken = Get<Button>(dialog, "m_buttonOK").Enabled;
				SelectConfig(tree, "CMS1");
				Get<Button>(dialog, "m_buttonOK").PerformClick();
			}));

			Assert.Equal("Target CMS should be of latest version.", messages.Single());
			Assert.False(refusedCanBeTaken);
			Assert.Equal("Lab.prj\\CMS1.sai\\Cfg1.cfg", ReadProject("Target").CMSs[0].ConfigPath);
			Assert.Equal("Retrieve Target ACD", title);
		}

		// File > New > Merge Project: a merge of Lab/CMS1 (core) and Lab/CMS2 into a new ProVision project, with the ACDs
		// chosen and the mapping workbook.
		[Fact]
		public void NewMergeProjectBuildsTargetProject()
		{
			Assert.Empty(CreateMergeProject("Merged", "m_mainFileNewMP"));

			CMSFCEDataset project = ReadProject("Merged");
			CMSFCEDataset.ProjectPropertiesRow properties = project.ProjectProperties[0];
			Assert.Equal("Merge", properties.ProjectType);
			Assert.Equal("Lab - CMS1", properties.CoreCMS);
			Assert.Equal("1 - Sales", properties.TargetACDToMerge);
			Assert.Equal("3 - Support", properties.SourceACDToMerge);
			Assert.Equal(Mapping, properties.MappingExcelFile);
			Assert.Equal(new[] { "Target CMS", "CMS1", "CMS2" }, project.CMSs.Select(c => c.CMSName));
			Assert.True(File.Exists(PvPath("Merged.prj", "Lab - CMS2.sai", "Cfg1.cfg", "cms login ids.tbl")));
			Assert.True(File.Exists(PvPath("Merged.prj", "Lab - CMS2.sai", "Lab - CMS2.sai.hid")));
			Assert.True(File.Exists(PvPath("Merged.prj", "Target CMS.sai", "CMS Template.cfg", "CMS Template.cfg.hid")));
			Assert.Contains("Type=" + LATEST, File.ReadAllLines(PvPath("Merged.prj", "Target CMS.sai", "Target CMS.sai.hid")));
			Assert.True(Get<ToolStripMenuItem>(Form, "m_mainMerge").Enabled);
		}

		// File > New > Estimate Project: as a merge, without the target templates.
		[Fact]
		public void NewEstimateProjectCopiesSourceCmss()
		{
			Assert.Empty(CreateMergeProject("Est", "m_mainFileNewRSP"));

			Assert.Equal("Estimate", ReadProject("Est").ProjectProperties[0].ProjectType);
			Assert.True(File.Exists(PvPath("Est.prj", "Lab - CMS1.sai", "Cfg1.cfg", "cms login ids.tbl")));
			Assert.False(Directory.Exists(PvPath("Est.prj", "Target CMS.sai", "CMS Template.cfg")));
		}

		[Fact]
		public void OpenLoadsProject()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
			CreateRetrieveProject("Ret", "CMS2", () => Click("m_mainFileNewESR"));

			Assert.Empty(Dialogs.Run(() => Click("m_mainFileOpen"), Answer(dialog => AnswerFile(dialog, FctPath("Merged")))));

			Assert.Equal("Merged", Project.ProjectName);
			Assert.Equal("Back up the CMSs", Project.GetCurrentStep.Step);
			Assert.EndsWith("Merged", Form.Text);
		}

		// An estimate opens as a merge does: its CMSs are sources, the core first, and the target merges into.
		[Fact]
		public void EstimateOpensAsMerge()
		{
			CreateMergeProject("Est", "m_mainFileNewRSP");
			CreateRetrieveProject("Ret", "CMS2", () => Click("m_mainFileNewESR"));

			Dialogs.Run(() => Click("m_mainFileOpen"), Answer(dialog => AnswerFile(dialog, FctPath("Est"))));

			Assert.Equal(new[] { "Lab - CMS1", "Lab - CMS2" }, Project.SourceDevices.Cast<CMSFCEcms>().Select(d => d.DeviceName));
			Assert.IsType<CMSFCETargetCMS>(Project.TargetDevices.Cast<object>().Single());
			Assert.Equal(100, ((CMSFCETargetCMS)Project.TargetDevices[0]).GetFormCapacity("cms login ids"));
			Assert.Equal("Back up the CMSs", Project.GetCurrentStep.Step);
			Assert.True(Get<ToolStripMenuItem>(Form, "m_mainMerge").Enabled);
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
			string copy = Path.Combine(Root, "Copy.fct");

			Dialogs.Run(() => Click("m_mainFileSaveAs"), Answer(dialog => AnswerFile(dialog, copy)));

			Assert.Equal("Merged", ReadProject(copy).ProjectProperties[0].ProjectName);
			Assert.Equal(copy, Project.FilePath);
		}

		// File > Delete CMS-FCE Project, with its ProVision data and reports.
		[Fact]
		public void DeleteRemovesProjectAndProVisionData()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");

			Dialogs.Run(() => Click("m_mainFileDelCMSFCEProj"), Answer(dialog =>
			{
				ListView list = Get<ListView>(dialog, "m_listView");
				list.Items.Cast<ListViewItem>().Single(i => i.Text == "Merged").Selected = true;
				Get<CheckBox>(dialog, "m_checkBox").Checked = true;
				Call(dialog, "m_okButton_Click");
			}));

			Assert.False(File.Exists(FctPath("Merged")));
			Assert.False(Directory.Exists(PvPath("Merged.prj")));
			Assert.False(Directory.Exists(ReportsPath("Merged", "")));
			Assert.Null(Project.ProjectName);
		}

		// File > Form Properties: the forms of the CMS merge, by default merge rule, and the properties of the chosen one.
		[Fact]
		public void FormPropertiesShowsFormsByRule()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
			string[] all = null, coreWins = null;
			DataView shown = null;

			Dialogs.Run(() => Click("m_mainFileFormProp"), Answer(dialog =>
			{
				ListBox forms = Get<ListBox>(dialog, "m_listBoxShow");
				all = forms.Items.Cast<string>().ToArray();
				Get<ComboBox>(dialog, "m_comboBoxShow").SelectedItem = "Core Wins";
				coreWins = forms.Items.Cast<string>().ToArray();
				shown = (DataView)Get<DataGrid>(dialog, "m_dataGridFormProp").DataSource;
				dialog.Close();
			}));

			Assert.Equal(new[] { "cms acds", "cms login ids" }, all);
			Assert.Equal(new[] { "cms acds" }, coreWins);
			Assert.Equal("8", shown[0]["MaxKey"]);
		}

		// The toolbar's Properties of a retrieve project: its CMS config is shown, the description can be changed.
		[Fact]
		public void PropertiesChangesDescription()
		{
			CreateRetrieveProject("Ret", "CMS2", () => Click("m_mainFileNewESR"));
			string cms = null;

			Dialogs.Run(() => Call(Form, "m_toolBar_ButtonClick", Form, new ToolBarButtonClickEventArgs(Get<ToolBarButton>(Form, "m_toolButtonProperties"))), Answer(dialog =>
			{
				cms = Get<TreeView>(dialog, "m_treeViewProjects").Nodes[0].Nodes[0].Text;
				Get<TextBox>(dialog, "m_textBoxDescription").Text = "Support ACD";
				Call(dialog, "m_buttonOK_Click");
			}));

			Assert.Equal("CMS2", cms);
			Assert.Equal("Support ACD", Project.ProjectDS.ProjectProperties[0].Description);
			Assert.False(Project.Saved);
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
			Assert.Equal("False", CMSFCEConfig.CMSFCERegKey.GetValue("DetailedEventLog"));
		}

		// Actions > Complete: the manual first step is done.
		[Fact]
		public void CompleteFinishesManualStep()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");

			Click("m_mainActionsComp");

			Assert.Equal(1, Project.CurrentStepNo);
			Assert.True(Project.ProjectDS.Steps[0].State);
			Assert.Contains(Project.ProjectDS.EventLog.Cast<CMSFCEDataset.EventLogRow>(), e => e.Description == "Manually completed.");
		}

		// Actions > Run Next: the capacity step counts the login IDs of both CMSs against the target's capacity.
		[Fact]
		public void RunNextRunsStepAndReports()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
			Click("m_mainActionsComp");

			Dialogs.Run(() => Click("m_mainActionsRunNext"));

			Assert.Equal(2, Project.CurrentStepNo);
			DataTable report = Project.ProjectDS.Tables["Login ID Capacity"];
			Assert.Equal(new object[] { "Login ID, 3", "Login ID, 2", "5", "100" }, report.Rows[0].ItemArray);
		}

		// Saving again leaves the report tables as they are: the placeholder row each save writes stays out of them.
		[Fact]
		public void SavingTwiceAddsNoReportRows()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
			Click("m_mainActionsComp");
			Dialogs.Run(() => Click("m_mainActionsRunNext"));
			DataTable report = Project.ProjectDS.Tables["Login ID Capacity"];
			int rows = report.Rows.Count;

			Project.Save(false);
			Project.Save(false);

			Assert.Equal(rows, report.Rows.Count);
		}

		// Actions > Run All, topic by topic: the estimate's steps; then the merge's: the mapping step shows the login IDs of
		// the source ACD (CMS2's ACD 3) with their new IDs from the mapping workbook, those of the target ACD (CMS1's ACD 1)
		// unchanged; on OK CMS2's IDs are renumbered, then merged into the target ACD of the target CMS, and the merge report
		// is written.
		[Fact]
		public void RunAllMergesCmss()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
			Click("m_mainActionsComp");
			List<string> mappings = new List<string>();

			Dialogs.Run(() => Click("m_mainActionsRunAll"));
			Assert.Equal(3, Project.CurrentStepNo);
			Dialogs.Run(() => Click("m_mainActionsRunAll"), Answer(dialog =>
			{
				ListBox cmss = Get<ListBox>(dialog, "m_listBoxSwitches");
				for (int i = 0; i < cmss.Items.Count; i++)
				{
					cmss.SelectedIndex = i;
					foreach (DataRowView row in Get<DataView>(dialog, "m_dataView"))
						mappings.Add(((Galdevia.ProVision.SMT.UI.ListBoxItem)cmss.SelectedItem).MyText + ": " + row["Old Value"] + " -> " + row["New Value"]);
				}
				Call(dialog, "m_buttonOK_Click");
			}));

			Assert.Equal(new[] { "Lab - CMS1: 1001 -> 1001", "Lab - CMS1: 1002 -> 1002", "Lab - CMS2: 1001 -> 5001", "Lab - CMS2: 1003 -> 5003" }, mappings);
			Assert.True(Project.IsComplete);
			string target = PvPath("Merged.prj", "Target CMS.sai", "Target Config.cfg", "cms login ids.tbl");
			Assert.Equal(new[] { "1001", "1002", "2001", "5001", "5003" }, ReadForm(target, LOGIN_ID));
			Assert.Equal(new[] { "1", "1", "2", "1", "1" }, ReadForm(target, ACD));
			Assert.Equal(new[] { "5001", "5003" }, ReadForm(PvPath("Merged.prj", "Lab - CMS2.sai", "Cfg1.cfg", "cms login ids.tbl"), LOGIN_ID));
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
			Assert.False(Project.ProjectDS.Tables.Contains("Login ID Capacity"));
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

		// Merge > Old/New Mapping: the mapping of the step run, read from the mapping workbook, in the full form its
		// validation names; a mapping validated as skilled opens the partial form.
		[Fact]
		public void OldNewMappingShowsWorkbookMapping()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
			Click("m_mainActionsComp");
			Click("m_mainActionsOverride");
			Click("m_mainActionsOverride");
			Dialogs.Run(() => Click("m_mainActionsRunNext"), Answer(dialog => Call(dialog, "m_buttonOK_Click")));
			CMSFCEProjectDataset ds = Project.ProjectDS;
			foreach (string cms in new[] { "Lab - CMS1", "Lab - CMS2" })
				ds.AddMappingTable(MappingTable.GetMappingTableName("Map Skills", cms)).AddRow("7", "7");
			ds.MappingValidations.Rows.Add("cms skills", "Map Skills", "SkilledMapping");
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
					ListBox cmss = Get<ListBox>(dialog, "m_listBoxSwitches");
					cmss.SelectedIndex = cmss.Items.Count - 1;
					editors.Add(dialog.GetType().Name + ": " + string.Join(",", Get<DataView>(dialog, "m_dataView").Cast<DataRowView>().Select(r => r["New Value"])));
					dialog.Close();
				}
			}));

			Assert.Equal(new[] { "Map Login IDs", "Map Skills" }, listed);
			Assert.Equal(new[] { "NewOldMappingForm: 5001,5003", "NewOldPartialMappingForm: 7" }, editors);
		}

		// Merge > View Estimate Component Reports and View Estimate Report: the estimate's reports are written and opened.
		[Fact]
		public void EstimateReportsAreShown()
		{
			CreateMergeProject("Est", "m_mainFileNewRSP");
			Click("m_mainActionsComp");
			Dialogs.Run(() => Click("m_mainActionsRunNext"));
			string[] components = null;
			OpenMergeMenu();
			ToolStripMenuItem componentsItem = Get<ToolStripMenuItem>(Form, "m_mainMergeViewCP");
			Assert.False(componentsItem.Visible);
			Assert.True(componentsItem.Enabled);

			Dialogs.Run(() => componentsItem.PerformClick(), Answer(dialog =>
			{
				components = Get<ListBox>(dialog, "m_listBoxReports").Items.Cast<string>().ToArray();
				Call(dialog, "m_buttonDisplay_Click");
				dialog.Close();
			}));

			Assert.Equal(new[] { "Login ID Capacity" }, components);
			Assert.Contains(File.ReadAllLines(Path.Combine(Path.GetTempPath(), "PVN", "PEV", "Login ID Capacity.xls")), line => line == "Login ID, 3\tLogin ID, 2\t5\t100");
			Dialogs.Run(() => Click("m_mainActionsRunNext"));
			string estimate = Directory.GetFiles(ReportsPath("Est", "Estimate"), "*.xls").Single();
			Assert.Contains(File.ReadAllLines(estimate), line => line == "Login ID Capacity - Passed!");
			OpenMergeMenu();
			Assert.Empty(Dialogs.Run(() => Click("m_mainMergeViewER"), Answer(dialog => AnswerFile(dialog, estimate))));
		}

		// Merge > View Merge Progress Report and View Merge Report: the merge report, by page and as saved (a workbook, or a
		// text file, which is opened with the program the system has for it).
		[Fact]
		public void MergeReportsAreShown()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
			Click("m_mainActionsComp");
			Click("m_mainActionsOverride");
			Click("m_mainActionsOverride");
			Dialogs.Run(() => Click("m_mainActionsRunNext"), Answer(dialog => Call(dialog, "m_buttonOK_Click")));
			OpenMergeMenu();
			ToolStripMenuItem progressItem = Get<ToolStripMenuItem>(Form, "m_mainMergeVMPR");
			Assert.False(progressItem.Visible);

			Dialogs.Run(() => progressItem.PerformClick());

			Assert.Contains(File.ReadAllLines(Path.Combine(Path.GetTempPath(), "PVN", "PEV", "Merge Report.xls")), line => line.Contains("Replaced field value 1003 with 5003"));
			Dialogs.Run(() => Click("m_mainActionsRunAll"));
			string saved = Directory.GetFiles(ReportsPath("Merged", "Merge"), "*.xls").Single();
			string text = Path.ChangeExtension(saved, ".txt");
			File.Copy(saved, text);
			OpenMergeMenu();
			Assert.Empty(Dialogs.Run(() => Click("m_mainMergeViewMR"), Answer(dialog => AnswerFile(dialog, saved))));
			Assert.StartsWith("Cannot open '" + text, Dialogs.Run(() => Click("m_mainMergeViewMR"), Answer(dialog => AnswerFile(dialog, text))).Single());
		}

		// Tools > Archive and Restore: the project, its ProVision project and reports in one .fca, and back.
		[Fact]
		public void ArchiveAndRestoreProject()
		{
			CreateMergeProject("Merged", "m_mainFileNewMP");
			string archive = Path.Combine(Root, "Merged.fca");

			Dialogs.Run(() => Click("m_mainToolsArchive"), Answer(dialog =>
			{
				if (dialog.GetType().Name == "ArchiveWarning")
					Get<Button>(dialog, "m_btnYes").PerformClick();
				else
					AnswerFile(dialog, archive);
			}));
			string entries = Encoding.ASCII.GetString(File.ReadAllBytes(archive));
			Assert.Contains("Merged.fct", entries);
			Assert.Contains("Merged.prj/Lab - CMS2.sai/Cfg1.cfg/cms login ids.tbl", entries);

			Directory.Delete(PvPath("Merged.prj"), true);
			File.Delete(FctPath("Merged"));
			Dialogs.Run(() => Click("m_mainToolsRestore"), Answer(dialog =>
			{
				if (dialog is ArchivedMergeProjectPropertiesForm)
					Call(dialog, "m_buttonOk_Click");
				else
					AnswerFile(dialog, archive);
			}));

			Assert.True(File.Exists(PvPath("Merged.prj", "Lab - CMS2.sai", "Cfg1.cfg", "cms login ids.tbl")));
			Assert.Equal("Merged", Project.ProjectName);
			Assert.Equal(FctPath("Merged"), Project.FilePath);
		}

		// Tools > Restore of a file that is no archive says so.
		[Fact]
		public void RestoreOfBadArchiveSaysWhy()
		{
			string archive = Path.Combine(Root, "Bad.fca");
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

			Assert.Contains(messages, m => m.Contains(CMSFCEConfig.CMSFCEHelpPath));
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

		// Creates a retrieve project of Lab's CMS given through the job given.
		private List<string> CreateRetrieveProject(string name, string cms, Action job)
		{
			return Dialogs.Run(job, Answer(dialog =>
			{
				Get<TextBox>(dialog, "m_textBoxProjectName").Text = name;
				Call(dialog, "m_textBoxProjectName_Leave");
				SelectConfig(Get<TreeView>(dialog, "m_treeViewProjects"), cms);
				Get<Button>(dialog, "m_buttonOK").PerformClick();
			}));
		}

		// Creates a merge or estimate project of Lab/CMS1 and Lab/CMS2 through the File > New menu item given, CMS1 the
		// core (its ACD 1 the target ACD, CMS2's ACD 3 the source), with the mapping workbook.
		private List<string> CreateMergeProject(string name, string menuItem)
		{
			return Dialogs.Run(() => Click(menuItem), Answer(dialog =>
			{
				if (dialog is BaseMergeForm)
				{
					Get<TextBox>(dialog, "m_textBoxProjectName").Text = name;
					Call(dialog, "m_textBoxProjectName_Leave");
					foreach (string cms in new[] { "CMS1", "CMS2" })
					{
						SelectConfig(Get<TreeView>(dialog, "m_treeViewProjects"), cms);
						Call(dialog, "m_buttonAdd_Click");
					}
					Get<TextBox>(dialog, "m_textboxMappingXLSFile").Text = Mapping;
					Call(dialog, "m_buttonNext_Click");
				}
				else if (dialog is SelectCoreCMSForm)
				{
					Get<Button>(dialog, "m_buttonFinish").PerformClick();
				}
			}));
		}

		private static void SelectConfig(TreeView tree, string cms)
		{
			tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Lab").Nodes.Cast<TreeNode>().Single(n => n.Text == cms).Nodes[0];
		}

		private string ReportsPath(string project, string kind)
		{
			return Path.Combine(Root, "appdata", "Data", "CMS-FCE", "Reports", project, kind);
		}

		// Opening the Merge menu enables the items that have something to show.
		private void OpenMergeMenu()
		{
			Call(Form, "m_mainMerge_Select");
		}

		private CMSFCEDataset ReadProject(string nameOrPath)
		{
			CMSFCEDataset project = new CMSFCEDataset();
			project.EnforceConstraints = false;
			project.ReadXml(nameOrPath.EndsWith(".fct") ? nameOrPath : FctPath(nameOrPath));
			return project;
		}
	}
}
