/*
 * Runs the AS5300 migration tool against a temporary projects folder holding a CM config and an
 * SMGR config; for estimates it uses the local HTTPS user service in AS5300Server. The constructor
 * sets the ProjectsPath registry value, writes a device-type file and the model, station and SIP
 * user tables, and hooks the data set's static log event. Dispose restores the registry value,
 * removes the tool's own registry subkey and deletes the folder. The main-form test answers
 * dialogs by type through the dialog helper, deferring clicks with Later; the other tests call
 * AS5300DataSet or the form's methods directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.AS5300MT.Data;
using Galdevia.ProVision.AS5300MT.UI;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;
using Microsoft.Win32;
using ProVision.Tests;
using Xunit;
using Form = System.Windows.Forms.Form;
using static ProVision.Tests.Dialogs;

namespace AS5300MT.Tests
{
	// The AS5300 Migration Tool behind its licence check, on a CM 8.1 config (Lab.prj/Cm.swi/Cfg.cfg) with
	// models and stations, an SMGR config (Lab.prj/Sm.smi/Cfg.cfg) with SIP users, and the AS5300 user
	// service of AS5300Server.
	public class AS5300MTTests : IDisposable
	{
		// CM station and model fields; SMGR login name, first name, language, time zone, extension
		private const int EXTENSION = unchecked((int)0x8005FF00), TYPE = 0x4FFF00, NAME = unchecked((int)0x8003FF00), MODEL = 3;
		/// <summary>
		/// The IDs are numbers in the table format; PROFILE_EXTENSION is read from the
		/// communication profile table and FIRST_NAME from the SIP user table.
		/// </summary>
		private const int LOGIN = 0x72FF00, FIRST_NAME = 0x02FF00, LANGUAGE = 0x04FF00, TIME_ZONE = 0x06FF00, PROFILE_EXTENSION = 0x02FF00;

		private readonly string m_root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly object m_projectsPath = BaseConfig.PVRegKey.GetValue("ProjectsPath");
		private readonly string m_cm, m_sm;
		private readonly List<string> m_log = new List<string>();
		/// <summary>
		/// Unlike the announcement tests, only the text is logged, without the level, so asserts
		/// compare bare messages.
		/// </summary>
		private readonly AS5300DataSet.LogEventDelegate m_logged;

		public AS5300MTTests()
		{
			BaseConfig.PVRegKey.SetValue("ProjectsPath", m_root);
			// Config returns the path under PVProjectsPath with backslashes, as the tool's own
			// paths are built.
			m_cm = Config("Lab.prj\\Cm.swi\\Cfg.cfg");
			m_sm = Config("Lab.prj\\Sm.smi\\Cfg.cfg");
			// The version check reads the device type from this file; 8.1 passes, while 8.0.1 is
			// refused in VersionCheckRefuses80AndTakes81.
			File.WriteAllText(Path.Combine(m_root, "Lab.prj", "Cm.swi", "Cm.swi.hid"), "Type=Communication Manager 8.1\n");
			// Only SIP set types take AS5300 users: 9640 is H.323, 8410X no type CM knows.
			Save(m_cm, "model", Record(MODEL, "SIP-9641", TYPE, "9641SIP"), Record(MODEL, "H-9640", TYPE, "9640"), Record(MODEL, "Odd", TYPE, "8410X"));
			// Station 1001 also comes from the server and is replaced by the migration; 2000 is
			// only here and is kept.
			Save(m_cm, "station", Record(EXTENSION, "1001", TYPE, "9640", NAME, "Old"), Record(EXTENSION, "2000", TYPE, "9640", NAME, "Other"));
			// 3000 is only in SMGR and survives the migration; 1001 is replaced.
			Save(m_sm, "sip user", Record(LOGIN, "1001@example.com", FIRST_NAME, "Old"), Record(LOGIN, "3000@example.com", FIRST_NAME, "Other"));
			// Shared singleton, so it is set again for every test.
			AS5300MTConfig.Instance.UseExcel = true;
			m_logged = (level, text) => m_log.Add(text);
			AS5300DataSet.LogEvent += m_logged;
		}

		public void Dispose()
		{
			AS5300DataSet.LogEvent -= m_logged;
			if (m_projectsPath == null)
				BaseConfig.PVRegKey.DeleteValue("ProjectsPath", false);
			else
				BaseConfig.PVRegKey.SetValue("ProjectsPath", m_projectsPath);
			// The main form stores the server settings under this subkey; false keeps the delete
			// from throwing when the subkey is absent.
			Registry.CurrentUser.DeleteSubKeyTree(BaseConfig.PV_REG_KEY + "\\AS5300MT", false);
			Directory.Delete(m_root, true);
		}

		// Estimate (models, users and devices from the server), Map (a model for the selected rows),
		// Migrate (stations, SIP users, reports) and Re-run, through the main form.
		[Fact]
		public void EstimateMapAndMigrateFromMainForm()
		{
			using (AS5300Server server = new AS5300Server())
			{
				MainForm form = new MainForm(new string[0], 0);
				form.Show();
				// Filled with the local server's host and port so the estimate's web requests
				// reach it.
				Fill(form, server.Host, server.Port);
				WindowHelper.SelectTreeNode(Field<TreeView>(form, "mCMProjectTree"), "Lab", "Cm", "Cfg");
				WindowHelper.SelectTreeNode(Field<TreeView>(form, "mASMProjectTree"), "Lab", "Sm", "Cfg");
				Assert.True(Field<Button>(form, "mOKButton").Enabled);

				AS5300DataSet data = null;
				string[] estimated = null, models = null, mapped = null;
				HashSet<Form> answered = new HashSet<Form>();
				List<string> messages = Dialogs.Run(() => Call(form, "okButton_Click"), dialog =>
				{
					if (answered.Contains(dialog))
						return;
					if (dialog is ProcessingDialog && !Field<BackgroundWorker>(dialog, "mLoadThread").IsBusy && Field<Button>(dialog, "mButtonLog").Enabled)
					{
						answered.Add(dialog);
						bool final = dialog is CreateTable;
						// Captured from each processing dialog; the map dialog's deferred action
						// reads the latest one.
						data = Field<AS5300DataSet>(dialog, "mData");
						if (!final)
						{
							// One "username extension name device domain" string per station,
							// built from the server's users and devices.
							estimated = data.Station.Select(s => string.Join(" ", s.Username, s.Extension, s.FullName, s.Device, s.Domain)).ToArray();
							models = data.Model.Rows.Cast<DataRow>().Select(r => (string)r["Name"]).ToArray();
						}
						Later(dialog, () =>
						{
							// The final reports as CSV files.
							Field<CheckBox>(dialog, "mExcelReportCheckBox").Checked = !final;
							Field<Button>(dialog, final ? "mButtonSubscribers" : "mButtonReport").PerformClick();
							Field<Button>(dialog, "mButtonLog").PerformClick();
							Next(dialog);
						});
					}
					else if (dialog is MapDialog && mapped != null)
					{
						// Re-run after the migration came back to the map dialog.
						answered.Add(dialog);
						Later(dialog, () => Field<Button>(dialog, "m_buttonCancel").PerformClick());
					}
					else if (dialog is MapDialog)
					{
						answered.Add(dialog);
						DataGridView grid = Field<DataGridView>(dialog, "m_dataGridView");
						Later(dialog, () =>
						{
							grid.ClearSelection();
							// Only row 0, station 1001, gets SIP-9641 first; mapped then records
							// ["SIP-9641", ""] before Select All gives every row the model.
							grid.Rows[0].Selected = true;
							// SelectedValue is the model name; only SIP-9641 is offered, since the
							// other models are unsupported types.
							Field<ComboBox>(dialog, "m_comboBoxModel").SelectedValue = "SIP-9641";
							Field<Button>(dialog, "m_buttonAssign").PerformClick();
							mapped = data.Station.Select(s => s.Model).ToArray();
							Field<Button>(dialog, "m_buttonSelectAll").PerformClick();
							Field<Button>(dialog, "m_buttonAssign").PerformClick();
							Next(dialog);
						});
					}
				});
				form.Close();

				// The reports are written, and then there is no program here to show them.
				Assert.All(messages, m => Assert.StartsWith("Cannot open", m));
				Assert.Equal(new[] { "1001 1001 Smith, Anne dev-a example.com", "1002 1002 Jones, Bob dev-b example.com" }, estimated);
				// The model list starts with an empty entry; H-9640 and Odd are left out, with the
				// log lines checked below.
				Assert.Equal(new[] { "", "SIP-9641" }, models);
				Assert.Contains("Cannot use Model H-9640 as 9640 type is not supported.", m_log);
				Assert.Contains("Cannot use Model Odd as 8410X type is not supported.", m_log);
				Assert.Equal(new[] { "SIP-9641", "" }, mapped);
				// Three: the first map dialog, the one brought back by the re-run, and the one
				// CreateTable.
				Assert.Equal(3, answered.Count(d => d is MapDialog || d is CreateTable));
				Assert.Contains("1001@example.com\t1001\t+1 555 01001\tanne", File.ReadAllText(Directory.GetFiles(m_sm, "Site Estimate Report_*.xls").Single()));

				// The station 1001 is replaced, 2000 kept; so is the SIP user 3000.
				Assert.Equal(new[] { "2000 9640 Other", "1001 9641SIP Smith, Anne", "1002 9641SIP Jones, Bob" }, Load(m_cm, "station").Select(r => r.Get(EXTENSION) + " " + r.Get(TYPE) + " " + r.Get(NAME)));
				// 3000 has no language or time zone, so joining on spaces leaves two trailing
				// spaces; the others take the server's locale and time zone.
				Assert.Equal(new[] { "3000@example.com Other  ", "1001@example.com Anne English (United States) America/New_York", "1002@example.com Bob German (Germany) Europe/Berlin" },
					Load(m_sm, "sip user").Select(r => string.Join(" ", r.Get(LOGIN), r.Get(FIRST_NAME), r.Get(LANGUAGE), r.Get(TIME_ZONE))));
				Assert.Equal(new[] { "1001@example.com 1001", "1002@example.com 1002" }, Load(m_sm, "sip user communication profile").Select(r => r.Get(LOGIN) + " " + r.Get(PROFILE_EXTENSION)));
				Assert.Contains("\"1002\",\"9641SIP\"", File.ReadAllText(Directory.GetFiles(m_cm, "Subscribers_*.csv").Single()));
				Assert.Single(Directory.GetFiles(m_sm, "Log Report_*.xls"));
				Assert.Contains("1002@example.com added to target SMGR SIP User tables.", File.ReadAllText(Directory.GetFiles(m_sm, "Log Report_*.csv").Single()));
			}
		}

		// The CM config must be 8.1 or later.
		[Fact]
		public void VersionCheckRefuses80AndTakes81()
		{
			// A second switch whose hid file names 8.0.1, created beside the 8.1 one.
			Directory.CreateDirectory(Path.Combine(m_root, "Lab.prj", "Old.swi", "Cfg.cfg"));
			File.WriteAllText(Path.Combine(m_root, "Lab.prj", "Old.swi", "Old.swi.hid"), "Type=Communication Manager 8.0.1\n");
			MainForm form = new MainForm(new string[0], 0);
			bool old = true, current = false;

			List<string> messages = Dialogs.Run(() =>
			{
				// Built from PVProjectsPath, which now points at the temp root.
				old = form.CheckDeviceType(Path.Combine(BaseConfig.PVProjectsPath, "Lab.prj\\Old.swi\\Cfg.cfg"));
				current = form.CheckDeviceType(m_cm);
			});

			Assert.False(old);
			Assert.True(current);
			// Only the refused config shows a message; the 8.1 check passes silently.
			Assert.Equal(new[] { "AS5300 supports Communication Manager 8.1 and later only. Communication Manager 8.0.1 found." }, messages);
		}

		// The server settings are kept on close and read back on the next start; the password only
		// encrypted.
		[Fact]
		public void ServerSettingsRoundTripWithThePasswordEncrypted()
		{
			MainForm form = new MainForm(new string[0], 0);
			form.Show();
			Fill(form, "as5300.example.com", "8443");
			// Closing the form stores the settings in the registry.
			form.Close();

			using (RegistryKey key = AS5300MTConfig.AS5300RegKey)
			{
				string stored = (string)key.GetValue("Pswd");
				Assert.False(string.IsNullOrEmpty(stored));
				// The stored password must not contain the plain text "secret".
				Assert.DoesNotContain("secret", stored);
			}
			MainForm again = new MainForm(new string[0], 0);
			// A new form reads everything back, decrypting the password into both password boxes.
			Assert.Equal(new[] { "as5300.example.com", "8443", "admin", "secret", "secret", "example.com" },
				new[] { "mHostNameText", "mPortText", "mUsernameText", "mPasswordText", "mConfirmPasswordText", "mDomainText" }.Select(t => Field<TextBox>(again, t).Text));
		}

		// Add if not defined keeps a station and a SIP user that are there already.
		[Fact]
		public void AddIfNotDefinedKeepsExistingStationsAndSipUsers()
		{
			AS5300DataSet data = new AS5300DataSet();
			data.Station.AddStationRow("1001", "1001", "dev-a", "Smith, Anne", "example.com", "SIP-9641");
			data.Station.AddStationRow("3000", "3000", "dev-c", "Doe, Carl", "example.com", "SIP-9641");
			data.User.AddUserRow("1001", "example.com", "Anne", "Smith", "", "");
			data.User.AddUserRow("3000", "example.com", "Carl", "Doe", "", "");
			AS5300MTConfig.Instance.Replace = AS5300MTConfig.REPLACE.AddIfNotDefined;
			// SIP user messages come through PvnAsmSipUser's own event, hooked only for this call;
			// finally unhooks it even if CreatePvnTable throws.
			PvnAsmSipUser.Instance.LogEvent += m_logged;
			try
			{
				data.CreatePvnTable(m_cm, m_sm);
			}
			finally
			{
				PvnAsmSipUser.Instance.LogEvent -= m_logged;
			}

			// 1001 keeps its old name, while 3000, absent from CM, is added.
			Assert.Equal(new[] { "1001 Old", "2000 Other", "3000 Doe, Carl" }, Load(m_cm, "station").Select(r => r.Get(EXTENSION) + " " + r.Get(NAME)));
			Assert.Contains("Station 1001 not migrated as already present.", m_log);
			// The SIP user 3000 already exists and keeps "Other"; 1001 stays too.
			Assert.Equal(new[] { "1001@example.com Old", "3000@example.com Other" }, Load(m_sm, "sip user").Select(r => r.Get(LOGIN) + " " + r.Get(FIRST_NAME)));
			Assert.Contains("SIP user 3000@example.com skipped as already present.", m_log);
		}

		// Error paths: no model table, no server or no users, a cancelled estimate.
		[Fact]
		public void NoModelTableStopsTheEstimate()
		{
			File.Delete(Path.Combine(m_cm, "model.tbl"));
			AS5300DataSet data = new AS5300DataSet();

			// With no model table the load returns false, logs the failure and marks the exception
			// as handled.
			Assert.False(data.LoadModel(m_cm));
			Assert.Contains("Table model cannot be opened.", m_log);
			Assert.True(data.ExceptionHandled);
		}

		[Fact]
		public void UnreachableServerOrEmptyDomainStopsTheEstimate()
		{
			AS5300DataSet data = new AS5300DataSet();

			// FreePort finds a port nothing listens on, so the request fails and the failure is
			// logged.
			data.ConnectAndProcess("127.0.0.1", AS5300Server.FreePort().ToString(), "admin", "secret", "example.com");

			Assert.Contains(m_log, l => l.StartsWith("Web request user:getUsersByDomain failed:"));
			Assert.True(data.ExceptionHandled);
			Assert.Equal(0, data.Station.Count);

			// A domain without users ends the estimate (100 %, which ends the dialog) with its failure.
			ProgressChangedEventHandler ended = (sender, e) => m_log.Add(e.ProgressPercentage + "%: " + e.UserState);
			AS5300DataSet.ProgressChanged += ended;
			using (AS5300Server server = new AS5300Server())
				new AS5300DataSet().ConnectAndProcess(server.Host, server.Port, "admin", "secret", "empty.example.com");
			AS5300DataSet.ProgressChanged -= ended;
			// The last two entries: the log message naming the domain, then the 100 % progress
			// report.
			Assert.Equal(new[] { "No user found in domain empty.example.com", "100%: No user found in domain" }, m_log.Skip(m_log.Count - 2));
		}

		[Fact]
		public void CancelStopsTheEstimate()
		{
			AS5300DataSet data = new AS5300DataSet();
			// Set before loading, so LoadModel stops at once, logs the cancel and adds no model.
			data.Canceled = true;

			Assert.False(data.LoadModel(m_cm));
			Assert.Contains("Operation Canceled", m_log);
			Assert.Equal(0, data.Model.Count);
		}

		private static void Fill(MainForm form, string host, string port)
		{
			Field<TextBox>(form, "mHostNameText").Text = host;
			Field<TextBox>(form, "mPortText").Text = port;
			Field<TextBox>(form, "mUsernameText").Text = "admin";
			Field<TextBox>(form, "mPasswordText").Text = "secret";
			Field<TextBox>(form, "mConfirmPasswordText").Text = "secret";
			Field<TextBox>(form, "mDomainText").Text = "example.com";
		}

		private string Config(string relative)
		{
			// The folder is created with forward slashes, while the returned path keeps the
			// backslashes given.
			Directory.CreateDirectory(Path.Combine(m_root, relative.Replace('\\', '/')));
			return Path.Combine(BaseConfig.PVProjectsPath, relative);
		}

		private static NetTableRecord Record(params object[] fieldsAndValues)
		{
			NetTableRecord record = new NetTableRecord();
			// Pairs of an int field ID and a string value; an odd count makes the last index read
			// past the end and throw.
			for (int i = 0; i < fieldsAndValues.Length; i += 2)
				record.Set((int)fieldsAndValues[i], (string)fieldsAndValues[i + 1]);
			return record;
		}

		private static void Save(string config, string form, params NetTableRecord[] records)
		{
			Assert.True(BaseDevice.SaveForm(records.ToList(), Path.Combine(config, form + ".tbl")));
		}

		private static List<NetTableRecord> Load(string config, string form)
		{
			return BaseDevice.LoadForm(Path.Combine(config, form + ".tbl"));
		}

		// Next, or Cancel where Next is refused, so that a failed job ends the walk.
		private static void Next(Form dialog)
		{
			Field<Button>(dialog, "m_buttonNext").PerformClick();
			// DialogResult still None means Next did not close the dialog, so Cancel ends the
			// walk.
			if (dialog.DialogResult == DialogResult.None)
				Field<Button>(dialog, "m_buttonCancel").PerformClick();
		}

		// Runs after this tick of the dialog helper, so that the dialogs the action opens are answered too.
		private static void Later(Form dialog, Action action)
		{
			// Queued on the dialog's message loop, after the current helper callback returns.
			dialog.BeginInvoke(action);
		}
	}
}
