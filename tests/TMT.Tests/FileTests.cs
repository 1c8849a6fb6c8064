using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.TMT.Data;
using Microsoft.Win32;
using Xunit;

namespace TMT.Tests
{
	// The File menu, and the rules New rests on.
	public class FileTests : TMTFixture
	{
		// New: the project file, and the target switch made from the source switch and the templates, with the
		// target software type.
		[Fact]
		public void NewCreatesProjectAndTargetConfig()
		{
			NewForm();

			Assert.Empty(CreateProject());

			Assert.True(File.Exists(ProjectFile));
			Assert.Equal("Translation Migration Tool - " + MIGRATION, m_form.Text);
			TMTDataset.ProjectPropertiesRow properties = Dataset.ProjectProperties[0];
			Assert.Equal(new[] { SourceConfig, TargetConfig, "S8", "S8800_Simplex" },
				new[] { properties.SourceConfig, properties.TargetConfig, properties.SourcePlatform, properties.TargetPlatform });
			string target = Path.Combine(BaseConfig.PVProjectsPath, "Lab.prj", "Target Sw1.swi");
			Assert.True(Directory.Exists(Path.Combine(target, "Target Cfg1.cfg")));
			Assert.Equal("Type=R016x.00.0.340.0", File.ReadAllText(Path.Combine(target, "Target Sw1.swi.hid")).Trim());
			Assert.False(File.Exists(Path.Combine(target, "Sw1.swi.hid")));
			Assert.True(File.Exists(Path.Combine(target, "Target.txt")));
			Assert.True(File.Exists(Path.Combine(BaseConfig.PVProjectsPath, "Lab.prj", "Sw1.swi", "Source.txt")));
			Assert.Contains("Info: Project created", Events);
			Assert.Equal("Review", Project.CurrentStep.Step);
		}

		// Only platforms the migration lists are accepted, and a refused project leaves nothing behind.
		[Fact]
		public void CreateRefusesPlatformMigrationDoesNotList()
		{
			NewForm();

			Exception target = Assert.Throws<PlatformNotSupportedException>(() => Project.Create(ProjectFile, MIGRATION, PlatformType.S8,
				SourceConfig, PlatformType.S8300D, TargetConfig, ""));
			Exception source = Assert.Throws<PlatformNotSupportedException>(() => Project.Create(ProjectFile, MIGRATION, PlatformType.G3si,
				SourceConfig, PlatformType.S8800_Simplex, TargetConfig, ""));

			Assert.Equal("The specified target platform (S8300D) is not supported by the migration!", target.Message);
			Assert.Equal("The specified source platform (G3si) is not supported by the migration!", source.Message);
			Assert.False(File.Exists(ProjectFile));
			Assert.Equal(0, Dataset.Steps.Count);
			Assert.Null(Project.FilePath);
		}

		// The platform the source config holds must fit the one chosen: an S8 config passes for S8PC, a G3r
		// config does not pass for S8.
		[Fact]
		public void SourcePlatformMustFitSourceConfig()
		{
			NewForm();
			Project.Create(ProjectFile, MIGRATION, PlatformType.S8PC, SourceConfig, PlatformType.S8800_Simplex, TargetConfig, "");
			Assert.Equal(PlatformType.S8, Project.SourceConfigPlatform);

			WriteConfig("Sw2", "Cfg2", ((int)PlatformType.G3r).ToString());
			Project.Create(ProjectFile, MIGRATION, PlatformType.S8, "Lab.prj\\Sw2.swi\\Cfg2.cfg", PlatformType.S8800_Simplex, TargetConfig, "");
			Exception e = Assert.Throws<Exception>(() => Project.SourceConfigPlatform);
			Assert.StartsWith("The retrieved source platform (G3r) differs from what the user specified (S8)!", e.Message);
		}

		// Open: the project and its platform migration, at the step it was left.
		[Fact]
		public void OpenLoadsProjectAndMigration()
		{
			NewForm();
			CreateProject();
			Run("Complete_Click");
			Run("FileSave_Click");
			NewForm();

			Assert.Empty(Run("FileOpen_Click", dialog => ChooseFile(dialog, ProjectFile)));

			Assert.Equal("Translation Migration Tool - " + MIGRATION, m_form.Text);
			Assert.Equal(SourceConfig, Dataset.ProjectProperties[0].SourceConfig);
			Assert.Equal(9, Dataset.Steps.Count);
			Assert.Equal("Copy", Project.CurrentStep.Step);
			Assert.True(Dataset.Steps[0].State);
		}

		// Save: the current step and the event log go to the project file.
		[Fact]
		public void SaveWritesProjectFile()
		{
			NewForm();
			CreateProject();
			Run("Complete_Click");
			Assert.False(Project.Saved);

			Assert.Empty(Run("FileSave_Click"));

			Assert.True(Project.Saved);
			TMTDataset saved = ReadProject(ProjectFile);
			Assert.Equal(1, saved.ProjectProperties[0].CurrentStep);
			Assert.Contains(saved.EventLog.Cast<TMTDataset.EventLogRow>(), e => e.Description == "Manually completed.");
			Assert.Equal(0, saved.Steps.Count);
		}

		// Save As: the project under a new name.
		[Fact]
		public void SaveAsWritesNewFile()
		{
			NewForm();
			CreateProject();
			string copy = Path.Combine(Config.TMTProjectsPath, "Copy.tmt");

			Assert.Empty(Run("FileSaveAs_Click", dialog => ChooseFile(dialog, copy)));

			Assert.Equal(copy, Project.FilePath);
			Assert.Equal("Translation Migration Tool - Copy", m_form.Text);
			Assert.Equal(TargetConfig, ReadProject(copy).ProjectProperties[0].TargetConfig);
		}

		// Delete TMT Project: the chosen project file goes, after the confirmation; the open project is closed.
		[Fact]
		public void DeleteRemovesProjectFile()
		{
			NewForm();
			CreateProject();

			string message = Run("FileDeleteProject_Click", dialog =>
			{
				ListView projects = Field<ListView>(dialog, "m_listView");
				projects.Items[0].Selected = true;
				Field<Button>(dialog, "m_okButton").PerformClick();
			}).Single();

			Assert.Equal("Are you sure you want to delete the selected information?", message);
			Assert.False(File.Exists(ProjectFile));
			Assert.Equal(0, Dataset.ProjectProperties.Count);
			Assert.Equal("Translation Migration Tool", m_form.Text);
		}

		// Properties: the description and the configs chosen in the trees go to the project.
		[Fact]
		public void PropertiesChangeDescription()
		{
			NewForm();
			CreateProject();

			Assert.Empty(Run("FileProperties_Click", dialog =>
			{
				Field<TextBox>(dialog, "m_textDescription").Text = "Lab migration";
				Field<Button>(dialog, "m_buttonOK").PerformClick();
			}));

			TMTDataset.ProjectPropertiesRow properties = Dataset.ProjectProperties[0];
			Assert.Equal("Lab migration", properties.Description);
			Assert.Equal(SourceConfig, properties.SourceConfig);
			Assert.Equal(TargetConfig, properties.TargetConfig);
		}

		// Exit: the window closes and keeps its layout for the next start.
		[Fact]
		public void ExitClosesAndKeepsLayout()
		{
			NewForm();

			Run("FileExit_Click");

			Assert.False(m_form.Visible);
			Assert.Equal(m_form.Width, Config.TMTRegKey.GetValue("Width"));
		}

		private static TMTDataset ReadProject(string file)
		{
			TMTDataset project = new TMTDataset();
			project.EnforceConstraints = false;
			project.ReadXml(file);
			return project;
		}
	}
}
