using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.TMT.Data;
using Xunit;

namespace TMT.Tests
{
	// The Tools and Help menus.
	public class ToolsTests : TMTFixture
	{
		// Archive: the project file and both switches, after the password warning.
		[Fact]
		public void ArchiveZipsProjectAndSwitches()
		{
			NewForm();
			CreateProject();
			string archive = Path.Combine(m_root, "Lab.tma");

			Assert.Empty(Run("ToolsArchive_Click", dialog =>
			{
				if (dialog.GetType().Name == "ArchiveWarning")
					Field<Button>(dialog, "m_btnYes").PerformClick();
				else
					ChooseFile(dialog, archive);
			}));

			string[] entries = ZipFile.OpenRead(archive).Entries.Select(e => e.FullName).ToArray();
			Assert.Contains(MIGRATION + ".tmt", entries);
			Assert.Contains("Lab.prj/Sw1.swi/Cfg1.cfg/cabinet.tbl", entries);
			Assert.Contains("Lab.prj/Target Sw1.swi/Target Sw1.swi.hid", entries);
		}

		// Restore over the archive's existing switches, with a project without switches first in the tree: the warning
		// names the archive's source and target switches; Yes brings back their files, and the project is opened.
		[Fact]
		public void RestoreBringsBackAndOpensProject()
		{
			NewForm();
			CreateProject();
			string archive = Path.Combine(m_root, "Lab.tma");
			Project.Archive(archive);
			File.Delete(ProjectFile);
			File.Delete(Path.Combine(BaseConfig.PVProjectsPath, SourceConfig, "cabinet.tbl"));
			Directory.Delete(Path.Combine(BaseConfig.PVProjectsPath, TargetConfig), true);
			Directory.CreateDirectory(Path.Combine(BaseConfig.PVProjectsPath, "Empty.prj"));
			NewForm();

			string message = Run("ToolsRestore_Click", dialog =>
			{
				if (dialog.GetType().Name == "ArchivePropertiesForm")
					Field<Button>(dialog, "m_buttonOK").PerformClick();
				else
					ChooseFile(dialog, archive);
			}, text => DialogResult.Yes).Single();

			Assert.Contains("\tSource:\tLab\\Sw1\n\tTarget:\tLab\\Target Sw1\n", message);
			Assert.True(File.Exists(ProjectFile));
			Assert.Equal(new[] { "1", "2" }, ReadForm(SourceConfig, "cabinet", NUMBER));
			Assert.True(Directory.Exists(Path.Combine(BaseConfig.PVProjectsPath, TargetConfig)));
			Assert.Equal("Translation Migration Tool - " + MIGRATION, m_form.Text);
		}

		// A file that is not an archive is refused with the archive tool's error; nothing is restored.
		[Fact]
		public void RestoreRefusesBadArchive()
		{
			string archive = Path.Combine(m_root, "Bad.tma");
			File.WriteAllText(archive, "not an archive");
			NewForm();

			string message = Run("ToolsRestore_Click", dialog => ChooseFile(dialog, archive)).Single();

			Assert.StartsWith("The unzip process failed", message);
			Assert.Empty(Directory.GetFiles(Config.TMTProjectsPath, "*.tmt"));
			Assert.Equal(0, Dataset.ProjectProperties.Count);
		}

		// ProVision: the ProVision program is started.
		[Fact]
		public void ProVisionStartsProVision()
		{
			string started = Path.Combine(m_root, "started");
			string program = Path.Combine(m_root, "ProVision.sh");
			File.WriteAllText(program, "#!/bin/sh\ntouch '" + started + "'\n");
			Run(() => System.Diagnostics.Process.Start("chmod", "+x '" + program + "'").WaitForExit(), null);
			BaseConfig.PVRegKey.SetValue("PVExe", program);
			NewForm();

			Assert.Empty(Run("ToolsProVision_Click"));

			for (int i = 0; i < 100 && !File.Exists(started); i++)
				Thread.Sleep(100);
			Assert.True(File.Exists(started));
		}

		// Help, Contents: the help file is not in the tree, so the user is told where it was looked for.
		[Fact]
		public void HelpContentsNamesMissingHelpFile()
		{
			NewForm();

			string message = Run("DisplayHelp").Single();

			Assert.Equal("The TMT help file '" + Config.TMTHelpPath + "' cannot be found!", message);
		}

		// About: the version and the licence details.
		[Fact]
		public void AboutShowsVersionAndLicence()
		{
			NewForm();
			string[] labels = null;

			Assert.Empty(Run("HelpAbout_Click", dialog =>
			{
				labels = new[] { "m_labelTMT", "m_labelDetails" }.Select(name => Field<Label>(dialog, name).Text).ToArray();
				dialog.Close();
			}));

			Assert.Equal(new[] { "Translation Migration Tool 0.0", "No licence" }, labels);
		}
	}
}
