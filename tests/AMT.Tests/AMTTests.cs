/*
 * Runs the announcement migration tool end to end against a temporary projects folder. The
 * constructor points the ProjectsPath registry value at a random temp directory, writes the source
 * and target table files and the backup zip, and subscribes to the data set's static log event so
 * tests can assert on its messages; Dispose undoes each of these. The main-form test starts the OK
 * handler under the dialog helper, whose callback answers each dialog by type, with a set that
 * keeps any dialog from being handled twice. The other tests call AMTDataSet directly, loading the
 * source CM, then the zip, then the target CM, and then creating the tables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galdevia.ProVision.AMT.Data;
using Galdevia.ProVision.AMT.UI;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;
using ProVision.Tests;
using Xunit;
using Form = System.Windows.Forms.Form;
using static ProVision.Tests.Dialogs;

namespace AMT.Tests
{
	// The Announcement Migration Tool behind its licence check, on a source CM config with two announcements
	// (Lab.prj/Src.swi/Cfg.cfg), a target CM config with media server 1 (Lab.prj/Tgt.swi/Cfg.cfg) and a backup
	// zip (Welcome.prop, M1/Welcome.wav, M1/Closed.wav) that the test writes.
	public class AMTTests : IDisposable
	{
		/// <summary>
		/// A random folder per instance keeps tests apart, since xUnit builds a new instance for
		/// each test.
		/// </summary>
		private readonly string m_root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		/// <summary>
		/// Read before the constructor overwrites it, so Dispose can put it back; null means the
		/// value did not exist, and Dispose then deletes it.
		/// </summary>
		private readonly object m_projectsPath = BaseConfig.PVRegKey.GetValue("ProjectsPath");
		private readonly string m_source;
		private readonly string m_target;
		private readonly string m_zip;
		/// <summary>
		/// Filled by the log handler with "level: text" lines, which the asserts compare verbatim.
		/// </summary>
		private readonly List<string> m_log = new List<string>();
		/// <summary>
		/// Held in a field so Dispose removes this same delegate from the static event; otherwise
		/// it would stay attached into later tests.
		/// </summary>
		private readonly LogEventDelegate m_logged;

		public AMTTests()
		{
			BaseConfig.PVRegKey.SetValue("ProjectsPath", m_root);
			m_source = Path.Combine(m_root, "Lab.prj", "Src.swi", "Cfg.cfg");
			m_target = Path.Combine(m_root, "Lab.prj", "Tgt.swi", "Cfg.cfg");
			// CreateDirectory also creates the Lab.prj and Src.swi parents, so the whole tree
			// exists before tables are saved into it.
			Directory.CreateDirectory(m_source);
			Directory.CreateDirectory(m_target);
			// Both records get location M1 from Announcement, which matches the M1 folder written
			// into the zip below.
			Save(m_source, "announcement", Announcement("3001", "Welcome"), Announcement("3002", "Closed"));
			NetTableRecord server = new NetTableRecord();
			server.Set(Fid("MEDIA_SERVER_ID_FID"), "1");
			server.Set(Fid("MEDIA_SERVER_ANN_LOC_FID"), "store1");
			Save(m_target, "media-server", server);
			m_zip = Path.Combine(m_root, "backup.zip");
			// Welcome.prop is the property file the zip load looks for; without it the estimate
			// stops, as the zip test shows.
			WriteZip(m_zip, "Welcome.prop", "M1/Welcome.wav", "M1/Closed.wav");
			// AMTConfig.Instance is shared by every test, so each constructor sets these values
			// again.
			AMTConfig.Instance.AnnZipPath = m_zip;
			// With Excel reports on, the reports end in .xls, which is what the main-form test
			// globs for.
			AMTConfig.Instance.UseExcel = true;
			m_logged = (level, text) => m_log.Add(level + ": " + text);
			AMTDataSet.LogEvent += m_logged;
		}

		public void Dispose()
		{
			AMTDataSet.LogEvent -= m_logged;
			if (m_projectsPath == null)
				BaseConfig.PVRegKey.DeleteValue("ProjectsPath", false);
			else
				BaseConfig.PVRegKey.SetValue("ProjectsPath", m_projectsPath);
			// The recursive delete also removes the reports and zips the migration wrote into the
			// target config.
			Directory.Delete(m_root, true);
		}

		// Estimate, Map (tick, rename, media server set-up) and Migrate, through the main form.
		[Fact]
		public void EstimateMapAndMigrateFromMainForm()
		{
			MainForm form = new MainForm(new string[0], 0);
			form.Show();
			WindowHelper.SelectTreeNode(Field<TreeView>(form, "mCMProjectTree"), "Lab", "Tgt", "Cfg");
			WindowHelper.SelectTreeNode(Field<TreeView>(form, "mSourceCMProjectTree"), "Lab", "Src", "Cfg");
			Field<TextBox>(form, "mFileText").Text = m_zip;
			// Checked before clicking, so missing input fails here rather than somewhere inside
			// the dialog walk.
			Assert.True(Field<Button>(form, "mOKButton").Enabled);

			// -1, null and false mark steps not reached yet; the asserts after the walk tell which
			// ones were.
			int estimated = -1;
			string refused = null;
			bool clicked = false;
			HashSet<Form> answered = new HashSet<Form>();
			List<string> messages = Dialogs.Run(() => Call(form, "mOKButton_Click"), dialog =>
			{
				// Sits before the answered check because the media server dialog is already in the
				// set after its first, refused OK. Once clicked is true, a later tick fills the
				// UUID cell and clicks OK again; setting refused keeps this from running twice.
				if (dialog is ConfigureMediaServer && clicked && refused == null)
				{
					// A later tick after the refused OK: the dialog is still open; the UUID is given.
					refused = "refused";
					Field<DataGridView>(dialog, "m_dataGridViewAMS").Rows[0].Cells[2].Value = "uuid-1";
					Later(dialog, () => Field<Button>(dialog, "m_buttonOK").PerformClick());
				}
				if (answered.Contains(dialog))
					return;
				// A processing dialog is answered only once its worker has finished and Log is
				// enabled; earlier ticks pass it over.
				if (dialog is ProcessingDialog && !Field<System.ComponentModel.BackgroundWorker>(dialog, "mLoadThread").IsBusy && Field<Button>(dialog, "mButtonLog").Enabled)
				{
					answered.Add(dialog);
					// CreateTable is the migrate step and ends the walk with Cancel; any other
					// processing dialog is the estimate and goes on with Next.
					bool final = dialog is CreateTable;
					if (!final)
						estimated = Field<AMTDataSet>(dialog, "mData").Announcement.Count;
					Later(dialog, () =>
					{
						Field<Button>(dialog, final ? "mButtonSubscribers" : "mButtonReport").PerformClick();
						Field<Button>(dialog, "mButtonLog").PerformClick();
						Field<Button>(dialog, final ? "m_buttonCancel" : "m_buttonNext").PerformClick();
					});
				}
				else if (dialog is MapDialog)
				{
					answered.Add(dialog);
					// Only 3001 is ticked, so only it is migrated; Select holds "True" as a
					// string.
					AMTDataSet.AnnouncementRow welcome = Field<AMTDataSet>(dialog, "mData").Announcement.First(r => r.SourceAnnExt == "3001");
					welcome.Select = true.ToString();
					// M1 is the location that the refused OK's message names as lacking a
					// namespace UUID.
					welcome.TargetAnnLoc = "M1";
					Later(dialog, () =>
					{
						// Rename opens RenameAnnouncements, which is answered on a later tick
						// before Next runs.
						Field<Button>(dialog, "m_buttonRename").PerformClick();
						Field<Button>(dialog, "m_buttonNext").PerformClick();
					});
				}
				else if (dialog is RenameAnnouncements)
				{
					answered.Add(dialog);
					// Welcome becomes Hello, which the target table, the UUID zip and the
					// Announcements report all show afterwards.
					Field<TextBox>(dialog, "m_textBoxFind").Text = "Welcome";
					Field<TextBox>(dialog, "m_textBoxReplace").Text = "Hello";
					Later(dialog, () =>
					{
						Field<Button>(dialog, "m_buttonTest").PerformClick();
						Field<Button>(dialog, "buttonOK").PerformClick();
					});
				}
				else if (dialog is ConfigureMediaServer)
				{
					// OK is refused while the row has no namespace UUID.
					answered.Add(dialog);
					Later(dialog, () =>
					{
						Field<Button>(dialog, "m_buttonOK").PerformClick();
						// Set only after the click, so the check at the top acts on a later tick,
						// while the dialog stays open.
						clicked = true;
					});
				}
			});
			form.Close();

			Assert.Equal(2, estimated);
			Assert.Equal("refused", refused);
			Assert.Contains(messages, m => m.StartsWith("Some information/s are missing") && m.Contains("Content Namespace UUID is empty for Media Server M1"));
			// Only the ticked, renamed announcement reaches the target; 3002 is not migrated.
			Assert.Equal(new[] { "3001:Hello" }, Announcements(m_target));
			// The zip is named after the UUID given in the grid, and its entry lies under store1,
			// the media server's announcement location.
			using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(m_target, "uuid-1.zip")))
				Assert.Equal(new[] { "store1/Hello.wav" }, zip.Entries.Select(e => e.FullName.Replace('\\', '/')));
			Assert.Single(Directory.GetFiles(m_target, "Site Estimate Report_*.xls"));
			// Two log reports, one from the Log button of each processing dialog.
			Assert.Equal(2, Directory.GetFiles(m_target, "Log Report_*.xls").Length);
			Assert.Contains("3001\tHello\tFile migrated", File.ReadAllText(Directory.GetFiles(m_target, "Announcements_*.xls").Single()));
		}

		[Fact]
		public void RegexTestPreviewsTheNewNames()
		{
			// Keys are the old names and values the new ones; the dialog edits this dictionary in
			// place.
			Dictionary<string, string> names = new Dictionary<string, string> { { "Greeting_old", "Greeting_old" }, { "Night", "Night" } };
			RenameAnnouncements rename = new RenameAnnouncements(new AMTDataSet(), names);
			rename.Show();
			Field<TextBox>(rename, "m_textBoxRegularExpression").Text = @"^(\w+)_old$";
			Field<TextBox>(rename, "m_textBoxReplaceRegex").Text = "$1_new";

			Field<Button>(rename, "m_buttonTestRegex").PerformClick();
			Field<Button>(rename, "buttonOK").PerformClick();

			// After OK only renamed entries remain: Night does not match ^(\w+)_old$ and drops
			// out.
			Assert.Equal(new Dictionary<string, string> { { "Greeting_old", "Greeting_new" } }, names);
		}

		// Delete all clears the target table first; add if not defined keeps a record of the same extension.
		[Fact]
		public void DeleteAllClearsTheTargetAndAddIfNotDefinedKeepsARecord()
		{
			Save(m_target, "announcement", Announcement("3001", "Existing"), Announcement("4000", "Other"));

			// The target already has 3001, so Welcome is skipped, and 4000, which is not in the
			// source, stays.
			Migrate(AMTConfig.REPLACE.AddIfNotDefined);
			Assert.Equal(new[] { "3001:Existing", "4000:Other" }, Announcements(m_target));
			Assert.Contains("Warning: Record announcement 3001 skipped as target extension 3001 already present at target config.", m_log);

			// Migrate loads again from the files, so DeleteAll starts from the table left above
			// and removes both existing records.
			Migrate(AMTConfig.REPLACE.DeleteAll);
			Assert.Equal(new[] { "3001:Welcome" }, Announcements(m_target));
		}

		[Fact]
		public void ZipWithoutPropertiesOrMissingTableStopsTheEstimate()
		{
			// Rewritten without Welcome.prop, so the zip holds only a wav file.
			WriteZip(m_zip, "M1/Welcome.wav");
			AMTDataSet data = new AMTDataSet();
			Assert.True(data.LoadSourceCM(m_source));
			// The estimate ends (100 %, which ends the dialog) with its failure; only Log stays.
			System.ComponentModel.ProgressChangedEventHandler ended = (sender, e) => m_log.Add(e.ProgressPercentage + "%: " + e.UserState);
			AMTDataSet.ProgressChanged += ended;
			Assert.False(data.LoadAnnZip(m_target));
			AMTDataSet.ProgressChanged -= ended;
			// The last two entries are the error and then the 100 % progress report, whose
			// UserState carries the failure text.
			Assert.Equal(new[] { "Error: No announcement property file found.", "100%: Loading announcement files failed" }, m_log.Skip(m_log.Count - 2));
			Assert.True(data.Canceled);

			// With the source table gone, LoadSourceCM fails and logs a warning in place of an
			// error.
			File.Delete(Path.Combine(m_source, "announcement.tbl"));
			Assert.False(new AMTDataSet().LoadSourceCM(m_source));
			Assert.Contains("Warning: Table announcement cannot be opened (either already opened or not there).", m_log);
		}

		// A source location with no folder in the zip (a group location) is passed over; the wav files
		// of the other locations are still found.
		[Fact]
		public void LocationWithoutFolderInTheZipIsPassedOver()
		{
			NetTableRecord group = Announcement("3000", "Group");
			// Overrides the M1 that Announcement set; the zip has no G1 folder.
			group.Set(Fid("ANN_SOURCE_FID"), "G1");
			Save(m_source, "announcement", group, Announcement("3001", "Welcome"));
			AMTDataSet data = new AMTDataSet();

			Assert.True(data.LoadSourceCM(m_source) && data.LoadAnnZip(m_target));
		}

		private void Migrate(AMTConfig.REPLACE replace)
		{
			AMTDataSet data = new AMTDataSet();
			// Loads in the order the dialogs use; any false stops the test here.
			Assert.True(data.LoadSourceCM(m_source) && data.LoadAnnZip(m_target) && data.LoadTargetCM(m_target));
			AMTDataSet.AnnouncementRow welcome = data.Announcement.First(r => r.SourceAnnExt == "3001");
			welcome.Select = true.ToString();
			welcome.TargetAnnLoc = "M1";
			data.GetAnnLocation("M1");
			// Set on the shared config just before table creation, which reads it.
			AMTConfig.Instance.Replace = replace;
			data.CreatePvnTable(m_target, m_source);
		}

		// Runs after this tick of the dialog helper, so that the dialogs the action opens are answered too.
		private static void Later(Form dialog, Action action)
		{
			// BeginInvoke queues the action on the dialog's message loop, so it runs after the
			// current callback returns.
			dialog.BeginInvoke(action);
		}

		private static int Fid(string name)
		{
			// Reads a non-public static field of AMTDataSet by name; a wrong name gives a null
			// FieldInfo and GetValue then throws.
			return (int)typeof(AMTDataSet).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		}

		private static NetTableRecord Announcement(string extension, string name)
		{
			NetTableRecord record = new NetTableRecord();
			record.Set(Fid("ANN_EXTENSION_FID"), extension);
			record.Set(Fid("ANN_NAME_FID"), name);
			record.Set(Fid("ANN_TYPE_FID"), "integrated");
			record.Set(Fid("ANN_SOURCE_FID"), "M1");
			return record;
		}

		private static void Save(string config, string form, params NetTableRecord[] records)
		{
			// Saving to a form that already has a file replaces its records, which the tests that
			// save announcement again rely on.
			Assert.True(BaseDevice.SaveForm(records.ToList(), Path.Combine(config, form + ".tbl")));
		}

		private static IEnumerable<string> Announcements(string config)
		{
			// Yields "extension:name" for each record, in file order.
			return BaseDevice.LoadForm(Path.Combine(config, "announcement.tbl")).Select(r => r.Get(Fid("ANN_EXTENSION_FID")) + ":" + r.Get(Fid("ANN_NAME_FID")));
		}

		private static void WriteZip(string file, params string[] entries)
		{
			// ZipFile.Open in Create mode throws if the file exists, so any earlier zip is deleted
			// first.
			File.Delete(file);
			using (ZipArchive zip = ZipFile.Open(file, ZipArchiveMode.Create))
			{
				foreach (string entry in entries)
				{
					using (StreamWriter writer = new StreamWriter(zip.CreateEntry(entry).Open()))
						writer.Write("RIFF " + entry);
				}
			}
		}
	}
}
