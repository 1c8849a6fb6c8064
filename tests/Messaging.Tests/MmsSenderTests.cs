/*
 * Drives the MM Sender main form without clicks. Private controls and handlers are reached by
 * reflection (Field, Call), dialogs are answered through Dialogs.Run, and jobs run through RunJob
 * until the engine raises its end event. Each test starts with the tool's registry key deleted and
 * a fresh store. Closing the form and making a new one shows what the registry kept. The tests
 * cover the system and map lists, connection test, estimate, retrieve, convert and upload, flag
 * clearing, zip and unzip with the event log, and subscriber file validation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using Galdevia.ProVision.Messaging.Common.MessagingUI;
using Galdevia.ProVision.Messaging.MmsMessaging;
using Galdevia.ProVision.Messaging.MmsSender.UI;
using Microsoft.Win32;
using ProVision.Tests;
using Xunit;
using static Messaging.Tests.MessagingStore;

namespace Messaging.Tests
{
	// MM Sender behind its licence check: its main form as Main makes it, driven through its own
	// handlers, on the MM system of the stand-ins (MessagingStore).
	public class MmsSenderTests : IDisposable
	{
		/// <summary>
		/// The key where the form keeps its systems; it is deleted before and after each test so
		/// that no state carries over.
		/// </summary>
		private const string REG_KEY = @"Software\Galdevia\Messaging\MMSender";
		private readonly MessagingStore m_store = new MessagingStore();
		/// <summary>
		/// Not readonly: tests close the form and make a new one to see what was saved.
		/// </summary>
		private MmsSenderForm m_form;

		public MmsSenderTests()
		{
			// False keeps DeleteSubKeyTree from throwing when the key is absent.
			Registry.CurrentUser.DeleteSubKeyTree(REG_KEY, false);
			m_form = NewForm();
		}

		public void Dispose()
		{
			m_form.Close();
			// Detaches from the Log singleton, which lives on across tests.
			Log.Instance().SetDisplayForm(null);
			Registry.CurrentUser.DeleteSubKeyTree(REG_KEY, false);
			// The store goes last, after the form and the registry key, and restores its registry
			// setting.
			m_store.Dispose();
		}

		private static MmsSenderForm NewForm()
		{
			MmsSenderForm form = new MmsSenderForm(WindowHelper.RegisterWindowMessage("MM Sender"));
			// Show raises the form's Load, after which its grids hold what the registry kept.
			form.Show();
			return form;
		}

		private T Control<T>(string name)
		{
			return Field<T>(m_form, name);
		}

		private void Set(string name, string text)
		{
			Control<Control>(name).Text = text;
		}

		// Adds the MM system of the store (or a source of another type, named by domain) through the form.
		private List<string> AddSystem(bool target, string type = "MM", string domain = "mm.example.com")
		{
			// The type is chosen first; an Audix source takes its domain as host, and all other
			// types use localhost.
			Control<ComboBox>("m_comboType").SelectedItem = type;
			Set("m_textHost", type == "Audix" ? domain : "localhost");
			Set("m_textDomain", domain);
			Set("m_textUser", "ts");
			Set("m_textPassword", "secret");
			Set("m_textPvnConfig", @"Lab\MM\Cfg");
			// Dialogs.Run returns the texts of the message boxes AddSystem shows, so an accepted
			// add gives an empty list.
			return Dialogs.Run(() => Call(m_form, "AddSystem", target));
		}

		private void MapSource(string from, string to)
		{
			Set("m_textFrom", from);
			Set("m_textTo", to);
			// The map target is chosen by domain, so a target with that domain must have been
			// added already.
			Control<ComboBox>("m_comboMapTarget").SelectedItem = "mm.example.com";
			Call(m_form, "m_buttonAddMapping_Click");
		}

		/// <summary>
		/// An estimate ends with EstimateEnd and other jobs with OperationEnd; the handler from
		/// RunJob is subscribed to whichever fits.
		/// </summary>
		private List<string> Job(string handler, bool estimate = false)
		{
			MmsMessagingImpl engine = Control<MmsMessagingImpl>("m_impl");
			return RunJob(h => { if (estimate) engine.EstimateEnd += new EstimateEndHandler(h); else engine.OperationEnd += new OperationEndHandler(h); },
				() => Call(m_form, handler));
		}

		private static string[] Rows(DataGridView grid)
		{
			// One string per row, its cell values joined by spaces, for example "localhost
			// mm.example.com TCP".
			return grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();
		}

		// Targets, sources of each type and subscriber maps are kept in the registry and shown
		// again by the next start; a map whose ranges differ in span is refused.
		[Fact]
		public void SystemsAndSubscriberMapSavedAndShownAgain()
		{
			AddSystem(true);
			AddSystem(false);
			AddSystem(false, "Audix", "audix1");
			AddSystem(false, "AS5300", "as5300.example.com");
			AddSystem(false, "ProVision MM table", "pvn.example.com");
			// Adding a target with the same domain a second time is refused with this message.
			Assert.Equal(new[] { "Cannot add machine mm.example.com - machine already added." }, AddSystem(true));
			Select(Control<DataGridView>("m_gridSources"), 0);
			MapSource("100-109", "200-209");
			// 100-109 spans ten mailboxes and 200-210 spans eleven, so this second map is refused.
			Set("m_textTo", "200-210");
			Assert.Equal(new[] { "'100-109' and '200-210' are not mailbox ranges of the same span." }, Dialogs.Run(() => Call(m_form, "m_buttonAddMapping_Click")));
			m_form.Close();

			// A new form must rebuild its lists from the registry, since the old one is closed.
			m_form = NewForm();
			Assert.Equal(new[] { "localhost mm.example.com TCP" }, Rows(Control<DataGridView>("m_gridTargets")));
			DataGridView sources = Control<DataGridView>("m_gridSources");
			// The table source shows host pvn and type LOCAL; the Audix source shows audix1 as
			// both host and domain.
			Assert.Equal(new[] { "localhost mm.example.com TCP", "audix1 audix1 AUDIX", "as5300.example.com as5300.example.com AS5300", "pvn pvn.example.com LOCAL" },
				Rows(sources));
			Select(sources, 0);
			Assert.Equal(new[] { "100-109 200-209 mm.example.com" }, Rows(Control<DataGridView>("m_gridMap")));
			Select(Control<DataGridView>("m_gridMap"), 0);
			Call(m_form, "m_buttonRemoveMapping_Click");
			Select(sources, 1);
			// Row 1 is the Audix source; with the map removed as well, the third form must show
			// neither.
			Call(m_form, "RemoveSystem", false);
			m_form.Close();

			m_form = NewForm();
			sources = Control<DataGridView>("m_gridSources");
			// Column 1 holds the domain.
			Assert.Equal(new[] { "mm.example.com", "as5300.example.com", "pvn.example.com" }, sources.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value));
			Select(sources, 0);
			Assert.Empty(Rows(Control<DataGridView>("m_gridMap")));
		}

		[Fact]
		public void TestConnectionAndAudioFormatOfTarget()
		{
			AddSystem(true);

			// The test reports version 5.2 and two subscribers, the store's mailboxes 100 and 200.
			Assert.Equal(new[] { "Msg Version: VERSION_5_2\nNumber of subscribers: 2\n\n" }, Dialogs.Run(() => Call(m_form, "m_buttonTest_Click")));
			Assert.Equal(new[] { "mm.example.com: G.711 mu-law\n\n" }, Dialogs.Run(() => Call(m_form, "m_buttonAudioFormat_Click")));
		}

		// A range of the source's mailboxes is estimated and the estimate saved as a workbook in the config.
		[Fact]
		public void EstimateRangeShowsWorkbook()
		{
			AddSystem(false);
			// The estimate workbook is written into this config folder.
			Set("m_textConfig", m_store.Path("cfg"));
			Set("m_textRange", "100-101");

			Assert.Contains("Estimate operation completed.", Job("m_buttonEstimate_Click", true));
			string[] sheet = File.ReadAllLines(Directory.GetFiles(m_store.Path("cfg"), "Messaging Estimate Report*.xls").Single());
			Assert.Contains("Mailbox 100\tSize (KB)", sheet);
			// Of the two mailboxes in the range, only 100 holds content in the store: a message,
			// two greetings and a recorded name.
			Assert.Contains("Total size - 28 KB", sheet);
		}

		// Mailbox 100 is retrieved by subscriber file, converted (the converted config becomes the
		// config) and uploaded to mailbox 200 through the source's map.
		[Fact]
		public void RetrieveConvertUploadThroughSubscriberMap()
		{
			AddSystem(true);
			AddSystem(false);
			// Maps source mailbox 100 onto 200, the store's empty mailbox.
			MapSource("100", "200");
			string cfg = m_store.Path("projects/cfg");
			m_store.Write("subs.txt", "100");
			Set("m_textConfig", cfg);
			Set("m_textFile", m_store.Path("subs.txt"));
			// Selects the subscriber file instead of a range as the list of mailboxes.
			Control<RadioButton>("m_radioFile").Checked = true;

			Assert.Equal(new[] { "Retrieve operation completed." }, Job("m_buttonRetrieve_Click"));
			// The retrieved message 00000001 is filed under the config by mail address and message
			// type.
			Assert.True(File.Exists(Path.Combine(cfg, "100@mm.example.com/Messages/IncomingMessage/00000001Header.mm.txt")));

			MmsMessagingImpl engine = Control<MmsMessagingImpl>("m_impl");
			Assert.Equal(new[] { "Conversion operation completed." },
				RunJob(h => engine.OperationConvertEnd += new OperationEndHandler(h), () => Call(m_form, "m_buttonConvert_Click")));
			// The converted config is placed beside the old one: projects/cfg gives
			// projects/Converted.
			string converted = m_store.Path("projects/Converted");
			Assert.Equal(converted, Control<TextBox>("m_textConfig").Text);
			// The first line of config_metadata names the audio format of the store's system.
			Assert.Equal("AudioFormat=G.711 mu-law", File.ReadLines(Path.Combine(converted, "config_metadata")).First());

			Assert.Equal(new[] { "Upload operation completed." }, Job("m_buttonUpload_Click"));
			// Upload marks the header in place, and the target mailbox 200 gains exactly one
			// message folder.
			Assert.Contains("uploadedflag = true", File.ReadAllLines(Path.Combine(converted, "100@mm.example.com/Messages/IncomingMessage/00000001Header.mm.txt")));
			Assert.Single(Directory.GetDirectories(m_store.Path("store/localhost/200/Messages")));
		}

		// The event log opens on an empty log; the flags of the config's mailboxes in the range are
		// cleared, the config archived beside it and unzipped again, and the log shows each job.
		[Fact]
		public void ClearFlagsArchiveUnzipAndEventLog()
		{
			// The event log window is opened first and stays shown while the jobs run.
			Call(m_form, "m_buttonEventLog_Click");
			EventLogForm log = Control<EventLogForm>("m_eventLog");
			Assert.True(log.Visible);
			string cfg = m_store.Path("cfg");
			m_store.Write("cfg/AudixConfig.txt", "mm.example.com");
			// A minimal config: AudixConfig.txt and one message header of mailbox 100 flagged as
			// uploaded.
			m_store.Write("cfg/100@mm.example.com/Messages/IncomingMessage/00000001Header.mm.txt", "MessageID = 00000001", "UploadedFlag = true");
			Set("m_textConfig", cfg);
			Set("m_textRange", "100-199");

			Assert.Equal(new[] { "Clear Upload Flags operation completed." }, Job("m_buttonClearFlags_Click"));
			// The flag line is rewritten in lower case with an empty value.
			Assert.Contains("uploadedflag = ", File.ReadAllLines(Path.Combine(cfg, "100@mm.example.com/Messages/IncomingMessage/00000001Header.mm.txt")));
			Assert.Equal(new[] { "Zip operation completed." }, Job("m_buttonArchive_Click"));
			// The archive is cfg.zip beside the folder; the folder is deleted so that unzip must
			// rebuild it.
			Directory.Delete(cfg, true);
			Set("m_textConfig", cfg + ".zip");
			Job("m_buttonUnzip_Click");
			// After unzip the config box points at the folder without the .zip extension.
			Assert.Equal(cfg, Control<TextBox>("m_textConfig").Text);
			Assert.True(File.Exists(Path.Combine(cfg, "100@mm.example.com/Messages/IncomingMessage/00000001Header.mm.txt")));

			log.Close();
			Call(m_form, "m_buttonEventLog_Click");
			// Reopening shows the same window object again rather than a new one.
			Assert.True(log.Visible);
			Assert.Contains(Log.Instance().EventLogTable.Rows.Cast<CommonDataSet.EventLogRow>(), r => (string)r["Description"] == "Clear Upload Flags operation completed.");
			log.Close();
		}

		// Every bad and duplicated line of a subscriber file is listed, and a job does not start on it.
		[Fact]
		public void SubscriberFileWithBadAndDuplicateLines()
		{
			AddSystem(false);
			m_store.Write("subs.txt", "100", "10a", "100");
			Set("m_textConfig", m_store.Path("cfg"));
			Set("m_textFile", m_store.Path("subs.txt"));
			Control<RadioButton>("m_radioFile").Checked = true;
			List<string> errors = new List<string>();
			// The error dialog is a form, not a message box: the first time it appears, its error
			// list is read, and it is closed each time.
			Action<Form> answer = dialog =>
			{
				if (errors.Count == 0)
					errors.AddRange(Field<ListBox>(dialog, "m_listBoxErrors").Items.Cast<string>());
				dialog.Close();
			};

			// No message box appears, only the error dialog.
			Assert.Empty(Dialogs.Run(() => Call(m_form, "m_buttonValidate_Click"), answer));
			Assert.Equal(new[] { "Line 2 '10a' of the subscriber file is invalid.", "Subscriber 100 is duplicated." }, errors);
			Dialogs.Run(() => Call(m_form, "m_buttonRetrieve_Click"), answer);
			// Retrieve validates the file first and stops on errors, so the config folder is never
			// made.
			Assert.False(Directory.Exists(m_store.Path("cfg")));

			m_store.Write("subs.txt", "100", "200");
			// With distinct numeric lines the file validates.
			Assert.Equal(new[] { "The subscriber file is valid." }, Dialogs.Run(() => Call(m_form, "m_buttonValidate_Click")));
		}
	}
}
