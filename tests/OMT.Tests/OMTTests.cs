/*
 * Tests of the Octel Migration Tool, each in a throwaway folder tree. The constructor points the
 * registry's ProjectsPath at a random temp root, creates the config folder with a marker file
 * naming the device type, writes a three-user export, and subscribes a handler that copies every
 * log event into m_log. Tests seed the subscriber table, run a load and migration either through
 * MainForm or directly on OMTDataSet, then read the table back. Dispose detaches the handler,
 * clears the OMTConfig flags the tests set, restores or deletes the registry value, and removes
 * the temp root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.OMT.Data;
using Galdevia.ProVision.OMT.UI;
using ProVision.Tests;
using Xunit;
using static ProVision.Tests.Dialogs;

namespace OMT.Tests
{
	// The Octel Migration Tool behind its licence check, on an AAM config (Lab.prj/Octel.vai/Cfg.cfg) and an
	// Octel export the test writes.
	public class OMTTests : IDisposable
	{
		private readonly string m_root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		/// <summary>
		/// Field initialisers run before the constructor body, so this holds the value from before
		/// the override; null means there was none, and Dispose then deletes it instead.
		/// </summary>
		private readonly object m_projectsPath = BaseConfig.PVRegKey.GetValue("ProjectsPath");
		private readonly string m_config;
		private readonly string m_export;
		private readonly List<string> m_log = new List<string>();
		private readonly LogEventDelegate m_logged;

		public OMTTests()
		{
			BaseConfig.PVRegKey.SetValue("ProjectsPath", m_root);
			m_config = Path.Combine(m_root, "Lab.prj", "Octel.vai", "Cfg.cfg");
			// Creates the whole chain of folders, Cfg.cfg included as a directory, which is where
			// the subscriber table and the log report are written.
			Directory.CreateDirectory(m_config);
			// The device check reads this marker; NonAamConfigIsRefusedByTheDeviceCheck rewrites
			// it as CM to see the refusal.
			File.WriteAllText(Path.Combine(m_root, "Lab.prj", "Octel.vai", "Octel.vai.hid"), "Type=AAM\n");
			m_export = Path.Combine(m_root, "export.xml");
			WriteExport(m_export, "<mango:User><Mailbox>1001</Mailbox><DisplayName>Smith, John</DisplayName><ClassOfService>1</ClassOfService></mango:User>",
				"<mango:User><Mailbox>1002</Mailbox><DisplayName>Doe, Jane</DisplayName><ClassOfService>2</ClassOfService></mango:User>",
				"<mango:User><Mailbox>1003</Mailbox><DisplayName>Operator</DisplayName><ClassOfService>3</ClassOfService></mango:User>");
			// Kept in a field so that Dispose can remove this same delegate from the static event.
			m_logged = (level, text) => m_log.Add(level + ": " + text);
			OMTDataSet.LogEvent += m_logged;
		}

		public void Dispose()
		{
			OMTDataSet.LogEvent -= m_logged;
			OMTConfig config = OMTConfig.Instance;
			// OMTConfig.Instance is shared by every test, so these flags go back to false for the
			// next one; the name formats are not reset.
			config.DeleteExistingData = config.ReplaceRecords = config.SkipNoNameRecord = config.ChangeName = false;
			if (m_projectsPath == null)
				BaseConfig.PVRegKey.DeleteValue("ProjectsPath", false);
			else
				BaseConfig.PVRegKey.SetValue("ProjectsPath", m_projectsPath);
			Directory.Delete(m_root, true);
		}

		[Fact]
		public void MigrateFromMainFormDeletesAllAndWritesTheLogReport()
		{
			SaveSubscribers(Subscriber("9999", "Old, User"));
			MainForm form = new MainForm(new[] { "-p", "Lab", "-s", "Octel", "-c", "Cfg" }, 0);
			form.Show();
			Field<TextBox>(form, "mFileText").Text = m_export;
			Field<RadioButton>(form, "mrbDeleteAllUsers").Checked = true;
			int loaded = -1;

			// The processing dialog is answered once its work is done: Report, then Finish (after this tick, so
			// that the message boxes they show are answered too).
			Dialogs.Run(() => Call(form, "mOKButton_Click"), dialog =>
			{
				Button report = Field<Button>(dialog, "m_buttonReport");
				// The callback runs for every dialog shown. An enabled Report button means the
				// work is done, and loaded < 0 makes it act only once.
				if (dialog is ProcessingDialog && report.Enabled && loaded < 0)
				{
					loaded = Field<OMTDataSet>(dialog, "mData").MailboxDataTable.Count;
					// Deferred so the clicks run after this callback returns, letting the message
					// boxes they raise reach the callback as well.
					dialog.BeginInvoke((Action)(() =>
					{
						report.PerformClick();
						Field<Button>(dialog, "m_buttonCancel").PerformClick();
					}));
				}
			});
			form.Close();

			Assert.Equal(3, loaded);
			// Mailbox 9999 is gone because "delete all users" was chosen.
			Assert.Equal(new[] { "1001", "1002", "1003" }, Subscribers().Select(r => r.Get(OMTDataSet.MAILBOX_FID)));
			string report = Directory.GetFiles(m_config, "Log Report_*.xls").Single();
			Assert.Contains("Loaded 3 Octel user(s).", File.ReadAllText(report));
		}

		[Fact]
		public void NonAamConfigIsRefusedByTheDeviceCheck()
		{
			File.WriteAllText(Path.Combine(m_root, "Lab.prj", "Octel.vai", "Octel.vai.hid"), "Type=CM\n");
			MainForm form = null;
			string message = Dialogs.Run(() => form = new MainForm(new[] { "-p", "Lab", "-s", "Octel", "-c", "Cfg" }, 0)).Single();

			Assert.Contains("OMT only supports AAM.", message);
			Assert.False(Field<Button>(form, "mOKButton").Enabled);
			form.Dispose();
		}

		// Add with and without replace, skipping nameless users, and the name turned from the Octel to the AAM format.
		[Fact]
		public void AddKeepsOrReplacesExistingMailboxesAndConvertsNames()
		{
			OMTConfig config = OMTConfig.Instance;
			SaveSubscribers(Subscriber("1001", "Kept"), Subscriber("5000", "Other"));
			config.OctelNameFormat = OMTConfig.dispNameFormat.LNAME_COMMA_FNAME;
			config.ChangeName = true;
			config.AAMNameFormat = OMTConfig.dispNameFormat.FNAME_SPACE_LNAME;
			config.SkipNoNameRecord = true;

			Migrate();
			// 1001 keeps "Kept" because ReplaceRecords is false. "Doe, Jane" is read as
			// last-comma-first and written as "Jane Doe". "Operator" has no comma, so with
			// SkipNoNameRecord mailbox 1003 is dropped and logged. New records follow the existing
			// ones.
			Assert.Equal(new[] { "1001:Kept", "5000:Other", "1002:Jane Doe" }, Subscribers().Select(Text));
			Assert.Contains("Warning: Mailbox 1003 is skipped: no first or last name.", m_log);

			config.ReplaceRecords = true;
			Migrate();
			// With ReplaceRecords set, 1001 takes the converted export name, while the order stays
			// the same.
			Assert.Equal(new[] { "1001:John Smith", "5000:Other", "1002:Jane Doe" }, Subscribers().Select(Text));
		}

		[Fact]
		public void MalformedExportLogsAndThrows()
		{
			File.WriteAllText(m_export, "<mango:Users><mango:User>");

			Assert.ThrowsAny<Exception>(() => new OMTDataSet().Load(m_export));
			Assert.Contains("Error: Cannot proceed, " + m_export + "has errors.", m_log);
		}

		[Fact]
		public void CancelLeavesTheSubscribersAsTheyWere()
		{
			SaveSubscribers(Subscriber("9999", "Old, User"));
			OMTConfig.Instance.DeleteExistingData = true;
			OMTDataSet data = new OMTDataSet();
			data.Load(m_export);
			// Set before MigrateData, so the existing record survives even though
			// DeleteExistingData is on.
			data.Canceled = true;

			data.MigrateData(m_config);

			Assert.Equal(new[] { "9999:Old, User" }, Subscribers().Select(Text));
			Assert.Contains("Warning: Operation Canceled", m_log);
		}

		private void Migrate()
		{
			OMTDataSet data = new OMTDataSet();
			data.Load(m_export);
			data.MigrateData(m_config);
		}

		private static void WriteExport(string file, params string[] users)
		{
			// The root declares the mango prefix that the user elements use.
			File.WriteAllText(file, "<mango:Users xmlns:mango=\"mango\">" + string.Concat(users) + "</mango:Users>");
		}

		private static NetTableRecord Subscriber(string mailbox, string name)
		{
			NetTableRecord record = new NetTableRecord();
			record.Set(OMTDataSet.MAILBOX_FID, mailbox);
			record.Set(OMTDataSet.NAME_FID, name);
			return record;
		}

		private static string Text(NetTableRecord record)
		{
			return record.Get(OMTDataSet.MAILBOX_FID) + ":" + record.Get(OMTDataSet.NAME_FID);
		}

		private void SaveSubscribers(params NetTableRecord[] records)
		{
			Assert.True(BaseDevice.SaveForm(records.ToList(), Path.Combine(m_config, OMTDataSet.SUBSCRIBER_FORM + ".tbl")));
		}

		private List<NetTableRecord> Subscribers()
		{
			return BaseDevice.LoadForm(Path.Combine(m_config, OMTDataSet.SUBSCRIBER_FORM + ".tbl"));
		}
	}
}
