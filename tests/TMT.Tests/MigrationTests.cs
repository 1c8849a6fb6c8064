using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.TMT.Data;
using Xunit;

namespace TMT.Tests
{
	// The View and Migration menus on a new project, whose current step is the manual review.
	public class MigrationTests : TMTFixture
	{
		public MigrationTests()
		{
			NewForm();
			CreateProject();
		}

		[Fact]
		public void SwitchWindowsMovesTopics()
		{
			DataGrid topics = Field<DataGrid>(m_form, "m_gridTopics");
			DockStyle before = topics.Dock;

			Run("ViewSwap_Click");

			Assert.Equal(before == DockStyle.Left ? DockStyle.Right : DockStyle.Left, topics.Dock);
		}

		[Fact]
		public void EventLogHidesAndShowsLog()
		{
			DataGrid log = Field<DataGrid>(m_form, "m_gridEventLog");
			Assert.True(log.Visible);

			Run("m_mainViewEventLog_Click");

			Assert.False(log.Visible);
			Assert.False(Field<ToolStripMenuItem>(m_form, "m_mainViewEventLog").Checked);
		}

		[Fact]
		public void CompleteFinishesManualStep()
		{
			Assert.True(Field<ToolStripMenuItem>(m_form, "m_mainMigrationComplete").Enabled);

			Assert.Empty(Run("Complete_Click"));

			Assert.True(Dataset.Steps[0].State);
			Assert.Equal("Copy", Project.CurrentStep.Step);
			Assert.Contains("Info: Manually completed.", Events);
			Assert.False(Project.Saved);
		}

		// Run Next runs the current step: the source forms go to the target config, but the one it leaves out.
		[Fact]
		public void RunNextCopiesSourceForms()
		{
			Run("Complete_Click");
			Assert.True(Field<ToolStripMenuItem>(m_form, "m_mainMigrationRunNext").Enabled);

			Assert.Empty(Run("RunNext_Click"));

			Assert.Equal(new[] { "1", "2" }, ReadForm(TargetConfig, "cabinet", NUMBER));
			Assert.False(File.Exists(Path.Combine(BaseConfig.PVProjectsPath, TargetConfig, "system-parameters maintenance.tbl")));
			Assert.Contains("Info: system-parameters maintenance is ignored.", Events);
			Assert.Equal("Remove fiber links", Project.CurrentStep.Step);
		}

		// Run All runs the automated steps of a topic; those of the Collection topic fill the five mappings, and
		// their editors are enabled. The G3r step is skipped for this S8.
		[Fact]
		public void RunAllCollectsMappings()
		{
			Run("Complete_Click");

			Assert.Empty(Run("RunAll_Click"));
			Assert.Empty(Run("RunAll_Click"));

			Assert.Contains("Info: Skipped this step as it is not required for the source platform type.", Events);
			Assert.Equal(new[] { "01A05 01A05", "01B02 01B02" }, Rows(Dataset.CircuitPackSlots));
			Assert.Equal(new[] { "007 001", "012 002" }, Rows(Dataset.GatewayNumbers));
			Assert.Equal(new[] { "1 1", "2 2" }, Rows(Dataset.Tables["cabinet"]));
			Assert.Equal(new[] { "clan1 clan1", "medpro1 medpro1" }, Rows(Dataset.Tables["node-names ip"]));
			Assert.Equal(new[] { "audix1 audix1" }, Rows(Dataset.Tables["node-names audix"]));
			foreach (string editor in new[] { "CircuitPacks", "GatewayNumbers", "Cabinets", "NodeNamesIP", "NodeNamesAudix" })
				Assert.True(Field<ToolStripMenuItem>(m_form, "m_mainMigration" + editor).Enabled, editor);
			Assert.True(Field<ToolBarButton>(m_form, "m_toolButtonCircuitPacks").Enabled);
			Assert.Equal("Renumber", Project.CurrentStep.Step);
		}

		// In auto step mode a step not needed for the source platform is skipped, and logged, as soon as it is next.
		[Fact]
		public void AutoStepModeSkipsStepsOfOtherPlatforms()
		{
			Run("AutoStepMode_Click");
			Assert.True(Project.AutoStepMode);
			Run("Complete_Click");

			Run("RunNext_Click");

			Assert.Equal("Cabinets", Project.CurrentStep.Step);
			Assert.True(Dataset.Steps[2].State);
			Assert.Contains("Info: Skipped this step as it is not required for the source platform type S8.", Events);
		}

		[Fact]
		public void AutoSaveSavesAfterEachStep()
		{
			Run("AutoSave_Click");
			Assert.True(Field<ToolStripMenuItem>(m_form, "m_mainMigrationAutoSave").Checked);

			Run("Complete_Click");

			Assert.True(Project.Saved);
			TMTDataset saved = new TMTDataset();
			saved.EnforceConstraints = false;
			saved.ReadXml(ProjectFile);
			Assert.Equal(1, saved.ProjectProperties[0].CurrentStep);
		}

		// Expert mode offers Override and Uncheck Last on the current step.
		[Fact]
		public void ExpertModeOffersOverrideAndUncheckLast()
		{
			Run("Complete_Click");
			Assert.False(Field<ToolStripMenuItem>(m_form, "m_mainMigrationOverride").Enabled);

			Run("ExpertMode_Click");

			Assert.True(Field<ToolStripMenuItem>(m_form, "m_mainMigrationExpertMode").Checked);
			Assert.True(Field<ToolStripMenuItem>(m_form, "m_mainMigrationOverride").Enabled);
			Assert.True(Field<ToolStripMenuItem>(m_form, "m_mainMigrationUncheckLast").Enabled);
		}

		// Override marks the step done without running it: no form is copied.
		[Fact]
		public void OverrideCompletesStepWithoutRunningIt()
		{
			Run("Complete_Click");
			Run("ExpertMode_Click");

			Assert.Empty(Run("Override_Click"));

			Assert.True(Dataset.Steps[1].State);
			Assert.False(File.Exists(Path.Combine(BaseConfig.PVProjectsPath, TargetConfig, "cabinet.tbl")));
			Assert.Contains("Info: Manually overidden by the user to be 'completed'!", Events);
		}

		[Fact]
		public void UncheckLastReopensLastStep()
		{
			Run("Complete_Click");

			Assert.Empty(Run("UncheckLast_Click"));

			Assert.Equal("Review", Project.CurrentStep.Step);
			Assert.False(Dataset.Steps[0].State);
			Assert.Contains("Info: Manually reset by the user to be 'incomplete'!", Events);
		}

		// Current Step selects the current step again after another one is looked at.
		[Fact]
		public void CurrentStepSelectsCurrentStep()
		{
			Run("Complete_Click");
			BindingSource steps = Field<BindingSource>(m_form, "m_gridStepsBindingSource");
			steps.Position = 0;

			Run("CurrentStep_Click");

			Assert.Same(Dataset.Steps[1], ((DataRowView)steps.Current).Row);
			Assert.True(Field<ToolStripMenuItem>(m_form, "m_mainMigrationCurrentStep").Checked);
		}

		private static string[] Rows(DataTable table)
		{
			return table.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1]).ToArray();
		}
	}
}
