/*
 * Drives the sender's main form through its private handlers, reading and setting its controls by
 * field name, against the web API that the shared OLServer fixture serves. Each test starts from
 * an empty change list, no registry key and a freshly shown form, and Dispose closes the form,
 * clears the log's display form, removes the key again and disposes the temporary store. Long jobs
 * go through Job, which gives RunJob a subscription to one of the engine's end events and the
 * handler call. Dialogs raised along the way are answered in callbacks or collected as text and
 * asserted on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using Galdevia.ProVision.Messaging.MmsMessaging;
using Galdevia.ProVision.Messaging.OLMsgSender.UI;
using Microsoft.Win32;
using ProVision.Tests;
using Xunit;
using Config = Galdevia.ProVision.Messaging.Common.MessagingData.Config;
using static Messaging.Tests.MessagingStore;

namespace Messaging.Tests
{
	// Officelinx Sender behind its licence check: its main form as Main makes it, driven through
	// its own handlers, against the web API of OLServer (system ol.example.com, company Acme).
	public class OLMsgSenderTests : IClassFixture<OLServer>, IDisposable
	{
		private const string REG_KEY = @"Software\Galdevia\Messaging\OLSender";
		private readonly OLServer m_server;
		private readonly MessagingStore m_store = new MessagingStore();
		private readonly OLMsgSenderForm m_form;

		public OLMsgSenderTests(OLServer server)
		{
			m_server = server;
			// The fixture is shared by every test of the class, so its recorded changes are
			// cleared here and a test's assertions see only the requests it caused.
			m_server.Changes.Clear();
			// The false argument tolerates a missing key, so each test starts without whatever an
			// earlier test left under it.
			Registry.CurrentUser.DeleteSubKeyTree(REG_KEY, false);
			m_form = new OLMsgSenderForm(WindowHelper.RegisterWindowMessage("Officelinx Sender"));
			m_form.Show();
		}

		public void Dispose()
		{
			m_form.Close();
			// Log is reached through a static accessor and outlives this test, so its display form
			// is cleared before the next test builds a new form.
			Log.Instance().SetDisplayForm(null);
			Registry.CurrentUser.DeleteSubKeyTree(REG_KEY, false);
			m_store.Dispose();
		}

		/// <summary>
		/// Reads a private field of the form by its name, so each name passed here must match the
		/// form's field exactly.
		/// </summary>
		private T Control<T>(string name)
		{
			return Field<T>(m_form, name);
		}

		private void Set(string name, string text)
		{
			Control<Control>(name).Text = text;
		}

		// Adds the Officelinx system of the server as a target or a source, or the MM system of
		// the store as a source.
		private void AddSystem(bool target, string type = "Officelinx")
		{
			// The type is chosen before the connection fields are filled. An MM source gets
			// localhost, the mm domain and user ts; an Officelinx system gets the server's host
			// and port, the ol domain and admin/secret, which are the only credentials
			// login/native accepts.
			Control<ComboBox>("m_comboType").SelectedItem = type;
			Set("m_textHost", type == "MM" ? "localhost" : m_server.Host);
			Set("m_textDomain", type == "MM" ? "mm.example.com" : "ol.example.com");
			Set("m_textUser", type == "MM" ? "ts" : "admin");
			Set("m_textPassword", "secret");
			Call(m_form, "AddSystem", target);
		}

		// Maps the source's mailbox (300) to mailbox 400 of company Acme on the target.
		private void MapSource(string mailbox = "300")
		{
			Set("m_textFrom", mailbox);
			Set("m_textTo", "400");
			Set("m_textMapCompany", "Acme");
			// Index 0 is the first entry of the target list, and these tests add at most one
			// target.
			Control<ComboBox>("m_comboMapTarget").SelectedIndex = 0;
			Call(m_form, "m_buttonAddMapping_Click");
		}

		private List<string> Job(string handler, Action<Form> answer = null, bool estimate = false)
		{
			// With estimate set, the job is taken as done on EstimateEnd rather than OperationEnd;
			// the returned list holds the message texts the tests compare.
			OLMessagingImpl engine = Control<OLMessagingImpl>("m_impl");
			return RunJob(h => { if (estimate) engine.EstimateEnd += new OLEstimateEndHandler(h); else engine.OperationEnd += new OLOperationEndHandler(h); },
				() => Call(m_form, handler), answer);
		}

		// A config of MM mailbox 100 converted to raw audio: a message and two greetings.
		private string ConvertedConfig()
		{
			// The config names its system's domain, and its metadata gives the first known audio
			// format with the .vox extension.
			m_store.Write("sent/AudixConfig.txt", "mm.example.com");
			m_store.Write("sent/config_metadata", "AudioFormat=" + Config.AUDIO_FORMATS[0], "AudioFileExtension=.vox");
			// The header is dated one day back, written in the RFC 1123 "r" format.
			m_store.Write("sent/100@mm.example.com/Messages/IncomingMessage/00000001Header.mm.txt", "Message-Context = voice-message",
				"Date = " + DateTime.Now.AddDays(-1).ToString("r"), "Subject = Hello", "MessageID = 00000001");
			m_store.Write("sent/100@mm.example.com/Messages/IncomingMessage/00000001Audio_1700000000.vox", "audio");
			m_store.Write("sent/100@mm.example.com/Greetings/GreetingMap.mm.txt", "RNA_GRT_TAG = 1");
			m_store.Write("sent/100@mm.example.com/Greetings/umPersonalGreeting1.vox", "audio");
			m_store.Write("sent/100@mm.example.com/Greetings/umPleaseHoldPrompt1.vox", "audio");
			// The config box is set here as well, so callers get both the path and a form that
			// points at it.
			Set("m_textConfig", m_store.Path("sent"));
			return m_store.Path("sent");
		}

		[Fact]
		public void TestConnectionOfTarget()
		{
			AddSystem(true);

			// Dialogs.Run returns the text of each dialog shown while the handler runs; a
			// successful login yields exactly this one.
			Assert.Equal(new[] { "Galdevia Messaging connected." }, Dialogs.Run(() => Call(m_form, "m_buttonTest_Click")));
		}

		// A range of the company's mailboxes is estimated and the estimate saved as a workbook in the config.
		[Fact]
		public void EstimateRangeShowsWorkbook()
		{
			AddSystem(false);
			Set("m_textConfig", m_store.Path("cfg"));
			Set("m_textRange", "300-301");
			Set("m_textCompany", "Acme");

			Assert.Contains("Estimate operation completed.", Job("m_buttonEstimate_Click", null, true));
			// Single fails if the estimate wrote no workbook, or more than one, whose name
			// matches.
			string[] sheet = File.ReadAllLines(Directory.GetFiles(m_store.Path("cfg"), "Messaging Estimate Report*.xls").Single());
			Assert.Contains("Mailbox 300\tSize (KB)", sheet);
		}

		// Mailbox 300 is read by subscriber file: its headers from the web API, its audio from the data path.
		[Fact]
		public void RetrieveFromWebApiAndDataPath()
		{
			AddSystem(false);
			// 7 is Acme's ID in the server's companies reply. msg1 and g1 match the FileName and
			// GreetingFileName that the server returns for mailbox 300.
			m_store.Write("data/Messages/7/Voice/msg1.vox", "message");
			m_store.Write("data/Prompts/Personal/7/g1.vox", "greeting");
			m_store.Write("subs.txt", "300");
			Set("m_textConfig", m_store.Path("cfg"));
			Set("m_textFile", m_store.Path("subs.txt"));
			Control<RadioButton>("m_radioFile").Checked = true;
			Set("m_textCompany", "Acme");
			Set("m_textDataPath", m_store.Path("data"));

			Assert.Equal(new[] { "Retrieve operation completed." }, Job("m_buttonRetrieve_Click"));
			// The mailbox folder carries the ol domain set in AddSystem, and the greeting file
			// takes the GreetingName the server gives, External Personal.
			Assert.Equal("message", File.ReadAllText(m_store.Path("cfg/300@ol.example.com/Messages/IncomingMessage/msg1.vox")).Trim());
			Assert.Equal("greeting", File.ReadAllText(m_store.Path("cfg/300@ol.example.com/Greetings/External Personal.vox")).Trim());
		}

		// A config without greetings has nothing to map; the greetings chosen for the MM config
		// are saved to the system set and Migrate sends them under the remote config path.
		[Fact]
		public void GreetingMapSavedThenMigrateSendsRemotePath()
		{
			AddSystem(true);
			AddSystem(false, "MM");
			MapSource("100");
			string sent = ConvertedConfig();
			string greetings = Path.Combine(sent, "100@mm.example.com/Greetings");
			// With the greetings folder moved out of the config, the first call finds nothing to
			// map. Moving it back restores the files before the real mapping.
			Directory.Move(greetings, m_store.Path("greetings"));
			Assert.Equal(new[] { "No Personal, Busy, Absence greeting found in source mailboxes." }, Dialogs.Run(() => Call(m_form, "m_buttonGreetingMap_Click")));
			Directory.Move(m_store.Path("greetings"), greetings);

			// The callback chooses the greetings for the Personal and Busy slots and moves on with
			// Next.
			Dialogs.Run(() => Call(m_form, "m_buttonGreetingMap_Click"), dialog =>
			{
				Field<ComboBox>(dialog, "m_comboBoxExtPersonal").SelectedItem = "umPersonalGreeting1";
				Field<ComboBox>(dialog, "m_comboBoxExtBusy").SelectedItem = "umPleaseHoldPrompt1";
				Call(dialog, "buttonNext_Click");
			});
			SourceSystemIf source;
			Control<OLMessagingImpl>("m_impl").MessagingSet.GetSourceSystem("mm.example.com", out source);
			// Only the slots chosen above are filled: entries 1 and 3 hold the greetings and
			// entries 0 and 2 stay None.
			Assert.Equal(new[] { "None", "umPersonalGreeting1", "None", "umPleaseHoldPrompt1" }, source.Greetings.Take(4));
			Assert.Equal(1, source.CustomGreetings);

			Set("m_textRemotePath", @"\\ol\share\sent");
			List<string> messages = Job("m_buttonMigrate_Click", dialog => Call(dialog, "m_buttonOK_Click"));

			Assert.Equal(new[] { "Migrate operation completed." }, messages);
			// 1400 is the server's ID for mailbox 400, the target of the mapping, so each greeting
			// chosen gives one post to it.
			List<string> sentGreetings = m_server.Changes.Where(c => c.StartsWith("POST mbxgreetings/1400/greetings/migrate")).ToList();
			Assert.Equal(2, sentGreetings.Count);
			// JSON escapes each backslash, so the remote path \\ol\share\sent appears in the
			// posted body as \\\\ol\\share\\sent.
			Assert.Contains(sentGreetings, g => g.Contains("\"GreetingName\":\"External Personal\"") && g.Contains(@"\\\\ol\\share\\sent") && g.Contains("umPersonalGreeting1.vox"));
			Assert.Contains(sentGreetings, g => g.Contains("\"GreetingName\":\"External Busy\"") && g.Contains("umPleaseHoldPrompt1.vox"));
			Assert.Contains(m_server.Changes, c => c.StartsWith("POST messages/migrate") && c.Contains(@"\\\\ol\\share\\sent"));
		}

		// The subscribers a job takes from a config: those mapped to the target chosen, all, or
		// those left ticked.
		[Fact]
		public void ConvertSubscriberSelection()
		{
			AddSystem(true);
			AddSystem(false);
			MapSource();
			m_store.Write("cfg/AudixConfig.txt", "ol.example.com");
			Directory.CreateDirectory(m_store.Path("cfg/300@ol.example.com"));
			Directory.CreateDirectory(m_store.Path("cfg/301@ol.example.com"));
			// The selection form is built on the engine's system set and the config folder. The
			// select function ticks one radio button, confirms, and returns the chosen subscribers
			// sorted so the order is fixed.
			ConvertSubscriberSelectionForm form = new ConvertSubscriberSelectionForm(Control<OLMessagingImpl>("m_impl").MessagingSet, m_store.Path("cfg"));
			Func<string, string[]> select = radio =>
			{
				Field<RadioButton>(form, radio).Checked = true;
				Call(form, "m_buttonOK_Click");
				return form.SubscriberList.OrderBy(s => s).ToArray();
			};

			// MapSource mapped only 300 to the target, so choosing by target leaves out 301.
			Assert.Equal(new[] { "300" }, select("m_radioButtonConvTarg"));
			Assert.Equal(new[] { "300", "301" }, select("m_radioButtonConvAll"));
			CheckedListBox list = Field<CheckedListBox>(form, "m_checkedListBoxSubscribers");
			list.SetItemChecked(list.Items.IndexOf("300"), false);
			Assert.Equal(new[] { "301" }, select("m_radioButtonFilter"));
			list.SetItemChecked(list.Items.IndexOf("301"), false);
			// With no box ticked, OK shows this message instead of returning a list.
			Assert.Equal(new[] { "No subscriber of the config is selected to convert." }, Dialogs.Run(() => select("m_radioButtonFilter")));
		}

		// A retrieved MM mailbox is converted to raw A-law for Officelinx; the converted config
		// becomes the config.
		[Fact]
		public void ConvertAllSubscribersToRawAudio()
		{
			m_store.Write("cfg/AudixConfig.txt", "mm.example.com");
			m_store.Write("cfg/100@mm.example.com/Messages/IncomingMessage/00000001Header.mm.txt", "Message-Context = voice-message",
				"Date = " + DateTime.Now.AddDays(-1).ToString("r"), "MessageID = 00000001");
			// The converted .vox file is expected to have the same length, 800, as the value
			// passed here.
			m_store.Wave("cfg/100@mm.example.com/Messages/IncomingMessage/00000001Audio_1700000000.wav", 800);
			Set("m_textConfig", m_store.Path("cfg"));
			// Format index 1 is the one whose name the converted metadata must carry, G.711 A-law.
			Control<ComboBox>("m_comboFormat").SelectedIndex = 1;
			OLMessagingImpl engine = Control<OLMessagingImpl>("m_impl");

			// Conversion reports on OperationConvertEnd, an event Job does not offer, so RunJob is
			// called directly with that event.
			List<string> messages = RunJob(h => engine.OperationConvertEnd += new OLOperationEndHandler(h), () => Call(m_form, "m_buttonConvert_Click"),
				dialog => { Field<RadioButton>(dialog, "m_radioButtonConvAll").Checked = true; Call(dialog, "m_buttonOK_Click"); });

			Assert.Equal(new[] { "Conversion operation completed." }, messages);
			// The converted config is written to a Converted folder beside the source, and the
			// form then points at it.
			Assert.Equal(m_store.Path("Converted"), Control<TextBox>("m_textConfig").Text);
			Assert.Equal(new[] { "AudioFormat=G.711 A-law", "AudioFileExtension=.vox" }, File.ReadAllLines(m_store.Path("Converted/config_metadata")));
			Assert.Equal(800, new FileInfo(m_store.Path("Converted/100@mm.example.com/Messages/IncomingMessage/00000001Audio_1700000000.vox")).Length);
		}

		// The jobs of the config alone, on the Officelinx engine: clear the upload flags, archive,
		// unzip, the event log, and a subscriber file's bad line.
		[Fact]
		public void ClearFlagsArchiveUnzipEventLogAndSubscriberFile()
		{
			string sent = ConvertedConfig();
			// The appended flag gives Clear Upload Flags something to clear; afterwards the line
			// keeps its key with an empty value.
			File.AppendAllText(Path.Combine(sent, "100@mm.example.com/Messages/IncomingMessage/00000001Header.mm.txt"), "UploadedFlag = true\n");

			Assert.Equal(new[] { "Clear Upload Flags operation completed." }, Job("m_buttonClearFlags_Click"));
			Assert.Contains("uploadedflag = ", File.ReadAllLines(Path.Combine(sent, "100@mm.example.com/Messages/IncomingMessage/00000001Header.mm.txt")));
			Assert.Equal(new[] { "Zip operation completed." }, Job("m_buttonArchive_Click"));
			// Deleting the config before Unzip shows that the archive alone restores it, as
			// AudixConfig.txt's domain proves.
			Directory.Delete(sent, true);
			Job("m_buttonUnzip_Click");
			Assert.Equal("mm.example.com", File.ReadAllText(Path.Combine(sent, "AudixConfig.txt")).Trim());

			Call(m_form, "m_buttonEventLog_Click");
			Assert.True(Control<Form>("m_eventLog").Visible);
			// The finished job's message is expected as a row of the log's event table.
			Assert.Contains(Log.Instance().EventLogTable.Rows.Cast<CommonDataSet.EventLogRow>(), r => (string)r["Description"] == "Clear Upload Flags operation completed.");
			Control<Form>("m_eventLog").Close();

			m_store.Write("subs.txt", "100", " ");
			Set("m_textFile", m_store.Path("subs.txt"));
			List<string> errors = new List<string>();
			Dialogs.Run(() => Call(m_form, "m_buttonValidate_Click"), dialog =>
			{
				// The callback copies the error list only the first time it runs, and closes every
				// dialog it is given.
				if (errors.Count == 0)
					errors.AddRange(Field<ListBox>(dialog, "m_listBoxErrors").Items.Cast<string>());
				dialog.Close();
			});
			Assert.Equal(new[] { "Line 2 ' ' of the subscriber file is invalid." }, errors);
		}
	}
}
