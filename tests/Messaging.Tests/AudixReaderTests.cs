/*
 * Drives Audix Reader's main form through its real buttons and checks what its engine leaves on
 * disk, in the event log and in message boxes. It then feeds the retrieved config to the MM and
 * Officelinx engines. Each test gets a fresh MessagingStore folder and a freshly shown form whose
 * text boxes point at it, while the OLServer fixture is one instance shared by the whole class.
 * Private fields of the form and its engine are reached by reflection. Run pumps the form's
 * messages until the engine's end event has fired and the form is enabled again, and returns the
 * texts of the boxes it answered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.Messaging.AudixReader.AudixReader;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using Galdevia.ProVision.Messaging.MmsMessaging;
using IMAPIWRAPPERLib;
using MMSIMAPCOM;
using ProVision.Tests;
using Xunit;
using OperationEndHandler = Galdevia.ProVision.Messaging.AudixReader.AudixReader.OperationEndHandler;
using MmEndHandler = Galdevia.ProVision.Messaging.MmsMessaging.OperationEndHandler;
using StatusBar = Galdevia.ProVision.Messaging.Common.MessagingUI.StatusBar;

namespace Messaging.Tests
{
	// The jobs of Audix Reader's main form on an Audix system the IMAPI stand-in keeps: "audix1" (service imapi,
	// password secret) with mailbox 100 (a received voice message, a saved text and fax message, busy and no
	// answer greetings, a recorded name) and an empty mailbox 101.
	public class AudixReaderTests : IClassFixture<OLServer>, IDisposable
	{
		/// <summary>
		/// Shared by every test of the class through IClassFixture; only the Officelinx test uses
		/// it, posting to its Host and reading its Changes.
		/// </summary>
		private readonly OLServer m_server;
		/// <summary>
		/// Built per test, so each test has its own temp folder and MessagingStore registry
		/// setting, which Dispose puts back.
		/// </summary>
		private readonly MessagingStore m_store = new MessagingStore();
		private readonly AudixReaderForm m_form = new AudixReaderForm();

		public AudixReaderTests(OLServer server)
		{
			m_server = server;
			// Message folders carry eight-digit numbers; the retrieve names their files by the
			// number without leading zeros, such as 12 and 13.
			m_store.Write("store/audix1/system.txt", "Service = imapi", "Password = secret");
			m_store.Write("store/audix1/100/subscriber.txt", "SwitchLocation = 1", "CallType = BUSY", "Busy = 1", "NoAnswer = 2");
			m_store.Write("store/audix1/100/received/00000012/header.txt", "DeliveryTime = 2024-01-31 15:45:00", "DaylightSaving = 0",
				"Priority = URGENT", "Privacy = PRIVATE", "Category = PERSONAL", "SubscriberName = Bob", "SubscriberHandle = 200", "Annotation = Hello");
			m_store.Wave("store/audix1/100/received/00000012/voice.wav", 8000);
			m_store.Write("store/audix1/100/saved/00000013/header.txt", "ScheduledTime = 2024-02-01 09:00:00", "FaxPages = 2");
			// The 3000-character text and the two fax pages of this message are what the estimate
			// counts as 82 seconds.
			m_store.Write("store/audix1/100/saved/00000013/text.txt", new string('x', 3000));
			m_store.Write("store/audix1/100/saved/00000013/fax.tif", "II*");
			m_store.Wave("store/audix1/100/Greeting1.wav", 16000);
			m_store.Wave("store/audix1/100/Greeting2.wav", 8000);
			m_store.Wave("store/audix1/100/RecordedName.wav", 4000);
			m_store.Write("store/audix1/101/subscriber.txt", "SwitchLocation = 1");
			// Shown first because PerformClick does nothing on a button that cannot be selected,
			// and a control of a hidden form cannot be.
			m_form.Show();
			Set("m_systemText", "audix1");
			Set("m_machineText", "audix1");
			// This zone is what gives the +0100 in the date of the retrieved message header.
			Set("m_timeZoneText", "+01:00");
			Set("m_serviceText", "imapi");
			Set("m_serverPasswordText", "secret");
			Set("m_configText", m_store.Path("cfg"));
			// Mailboxes 100 to 101 are the range each job runs over unless a test selects the
			// subscriber file.
			Set("m_rangeStartText", "100");
			Set("m_rangeEndText", "101");
		}

		public void Dispose()
		{
			// Log.Instance() is one object shared by all tests, so its display form is reset
			// before the store restores the registry and deletes the folder.
			m_form.Dispose();
			Log.Instance().SetDisplayForm(null);
			m_store.Dispose();
		}

		/// <summary>
		/// Looks only at fields declared on the owner's own type, not its bases, and fails on a
		/// name it cannot find; MessagingStore.Field walks the bases instead.
		/// </summary>
		private T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		private void Set(string textBox, string text)
		{
			Field<TextBox>(m_form, textBox).Text = text;
		}

		private AudixReaderImpl Engine
		{
			get { return Field<AudixReaderImpl>(m_form, "m_impl"); }
		}

		private void Click(string button)
		{
			// Single throws unless exactly one of the form's own buttons has this caption.
			m_form.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
		}

		// Clicks a job's button and answers its message boxes until the form has handled the job's end;
		// returns their texts.
		private List<string> Run(string button)
		{
			// The engine sets this event from its own thread while this thread pumps messages. The
			// loop also waits until the form is enabled again, so the form's own handling of the
			// end has run before the caller checks anything.
			ManualResetEvent done = new ManualResetEvent(false);
			OperationEndHandler end = (sender, msg, icon) => done.Set();
			Engine.OperationEnd += end;
			try
			{
				return Dialogs.Run(() =>
				{
					Click(button);
					while (!done.WaitOne(20) || !m_form.Enabled)
					{
						Application.DoEvents();
					}
				}).Distinct().ToList();
			}
			finally
			{
				// Removed so that a later Run in the same test does not leave an old handler on
				// the engine.
				Engine.OperationEnd -= end;
			}
		}

		// The mailboxes land in the config as the MM and Officelinx senders read them.
		[Fact]
		public void RetrieveWritesMailboxesTheSendersRead()
		{
			// Mailbox 101 has no recorded name, which is only logged, so the completion box is the
			// only one shown.
			Assert.Equal(new[] { "Retrieve completed!" }, Run("Retrieve"));

			string cfg = m_store.Path("cfg"), mailbox = Path.Combine(cfg, "100@audix1");
			Assert.Equal("audix1", File.ReadAllText(Path.Combine(cfg, "AudixConfig.txt")).Trim());
			Assert.Equal(new[] { "12Audio_1706715900.wav", "12Header.txt" },
				Directory.GetFiles(Path.Combine(mailbox, "Messages/IncomingMessage")).Select(Path.GetFileName).OrderBy(f => f));
			Assert.Equal(new[] { "13BODY_TEXT.BD.txt", "13Header.txt", "13IMAPI_MESSAGE_TYPE_FAX.tif" },
				Directory.GetFiles(Path.Combine(mailbox, "Messages/ArchivedMessage")).Select(Path.GetFileName).OrderBy(f => f));
			Assert.Equal(new[] { "Greeting1", "Greeting2", "GreetingMap.txt", "RecordedName" },
				Directory.GetFiles(Path.Combine(mailbox, "Greetings")).Select(Path.GetFileName).OrderBy(f => f));
			// The voice file arrives byte for byte, unconverted by the retrieve.
			Assert.Equal(File.ReadAllBytes(m_store.Path("store/audix1/100/received/00000012/voice.wav")),
				File.ReadAllBytes(Path.Combine(mailbox, "Messages/IncomingMessage/12Audio_1706715900.wav")));
			Assert.Contains("Mailbox 101 has no recorded name.", File.ReadAllText(Path.Combine(cfg, "Log.xml")));

			// The header is read back with the engine's own class in its Upload mode. The URGENT
			// priority and PRIVATE privacy make IsUrgent and IsPrivate true, and the received
			// message is not new.
			AudixMsgHeader header = new AudixMsgHeader(new MailboxDetails("100@audix1", "200", null), "Upload");
			Assert.True(header.Load(Path.Combine(mailbox, "Messages/IncomingMessage/12Header.txt"), "Upload"));
			Assert.Equal("Wed, 31 Jan 2024 15:45:00 +0100", header.MessageDate);
			Assert.Equal("voice-message", header.MailType);
			Assert.Equal("Hello", header.Subject);
			Assert.True(header.IsUrgent() && header.IsPrivate() && header.IsNotified() && !header.IsNew());
			string greetings = Path.Combine(mailbox, "Greetings");
			// The retrieved greetings have no extension while the map returns .wav paths, so
			// copies with that name are made first.
			File.Copy(Path.Combine(greetings, "Greeting1"), Path.Combine(greetings, "Greeting1.wav"));
			File.Copy(Path.Combine(greetings, "Greeting2"), Path.Combine(greetings, "Greeting2.wav"));
			AudixGreetingMap map = new AudixGreetingMap();
			Assert.True(map.Load(Path.Combine(greetings, "GreetingMap.txt"), "Upload"));
			// For MM 5.2, Greeting1 maps to GT_TUI_ANY and Greeting2 to the type after it.
			Dictionary<GREETING_TYPE, string> files = map.GetGreetingFileMap(greetings, MM_VERSION.VERSION_5_2);
			Assert.Equal(Path.Combine(greetings, "Greeting1.wav"), files[GREETING_TYPE.GT_TUI_ANY]);
			Assert.Equal(Path.Combine(greetings, "Greeting2.wav"), files[GREETING_TYPE.GT_TUI_ANY + 1]);
		}

		// MM Sender's engine converts the retrieved voice message to mu-law and uploads it to mailbox 200 as its audio part;
		// messages 7 and 71 each take only their own files, also where a date leaves 71 out.
		[Fact]
		public void RetrievedVoiceMessageConvertedAndUploadedToMm()
		{
			// Numbers 7 and 71 share a leading digit, so a match on the prefix 7 alone would also
			// take 71's files; 71 also has an attachment named memo.doc.
			m_store.Write("store/audix1/100/received/00000007/header.txt", "DeliveryTime = 2024-02-01 10:00:00");
			m_store.Wave("store/audix1/100/received/00000007/voice.wav", 800);
			m_store.Write("store/audix1/100/received/00000071/header.txt", "DeliveryTime = 2024-01-30 11:00:00", "FileName = memo.doc");
			m_store.Wave("store/audix1/100/received/00000071/voice.wav", 800);
			m_store.Write("store/audix1/100/received/00000071/binary", "memo");
			Run("Retrieve");
			MmsMessagingImpl mm = new MmsMessagingImpl();
			mm.ProgressEvent += () => { };
			// Converted with a date of 2024-02-01 into "since". Only message 7, delivered that
			// day, comes through, and none of 71's files come with it.
			MessagingStore.RunJob(h => mm.OperationConvertEnd += new MmEndHandler(h), () => mm.Convert(MmsMessagingImpl.GetMessageFilter(new DateTime(2024, 2, 1),
				true, true, true, true, true, true, true, true, true, true), new LinkedList<string>(new[] { "100" }), m_store.Path("cfg"), "since", Config.AUDIO_FORMATS[0]));
			Assert.Equal(new[] { "7Audio_1706781600.wav", "7Header.txt" },
				Directory.GetFiles(m_store.Path("since/100@audix1/Messages/IncomingMessage")).Select(Path.GetFileName).OrderBy(f => f));
			// This second convert writes "mulaw", and Upload reads mm.SendConfigPath, which the
			// last Convert set to that folder.
			MsgFilter filter = MmsMessagingImpl.GetMessageFilter(DateTime.Now, false, true, true, true, true, true, true, true, true, true);
			MessagingStore.RunJob(h => mm.OperationConvertEnd += new MmEndHandler(h),
				() => mm.Convert(filter, new LinkedList<string>(new[] { "100" }), m_store.Path("cfg"), "mulaw", Config.AUDIO_FORMATS[0]));
			// Mailbox 100 of audix1 maps to 200 on mm.example.com, so the upload writes into the
			// store's localhost/200.
			mm.MessagingSet.AddTargetSystem(new MmsCommsImpl("localhost", "mm.example.com", 143, 389, "ts", "secret", false, false, 0));
			AudixCommsImpl audix = new AudixCommsImpl("audix1");
			audix.AddSubMapping("100", "200", "mm.example.com");
			mm.MessagingSet.AddSourceSystem(audix);

			Assert.Equal(new[] { "Upload operation completed." }, MessagingStore.RunJob(h => mm.OperationEnd += new MmEndHandler(h),
				() => mm.Upload(filter, new LinkedList<string>(new[] { "100" }), mm.SendConfigPath, false)));
			string audio = Directory.GetFiles(m_store.Path("store/localhost/200/Messages/00000001"), "*-Audio-*").Single();
			// Byte 20 of a wav file is its format tag: the Wave helper writes 1 (PCM), and 7 is
			// mu-law.
			Assert.Equal(7, BitConverter.ToInt16(File.ReadAllBytes(audio), 20));
			// Each message folder's parts are listed as index-type-name. There are four messages:
			// 71 with attachment and audio, 12, 7, and 13 with fax and text.
			Assert.Equal(new[] { "0-_-71memo.doc 1-Audio-71Audio_1706612400.wav", "0-Audio-12Audio_1706715900.wav", "0-Audio-7Audio_1706781600.wav",
				"0-Fax-13IMAPI_MESSAGE_TYPE_FAX.tif 1-BODY_TEXT-13BODY_TEXT.BD.txt" }, Directory.GetDirectories(m_store.Path("store/localhost/200/Messages"))
				.Select(m => string.Join(" ", Directory.GetFiles(m, "*-*").Select(Path.GetFileName).OrderBy(f => f))).OrderBy(m => m));
		}

		// Officelinx Sender's engine migrates mailboxes 100 and 101 to 400 and 300 of Acme: the message from mapped 101
		// goes from mailbox 300, the one from unmapped 200 from the outside number.
		[Fact]
		public void RetrievedMessageOfMappedSenderMigratedToOfficelinx()
		{
			// SubscriberHandle 101 makes mailbox 101, mapped below to 300, the sender of message
			// 5. Message 12 keeps sender 200, which has no mapping.
			m_store.Write("store/audix1/100/received/00000005/header.txt", "DeliveryTime = 2024-02-01 10:00:00", "SubscriberHandle = 101");
			m_store.Wave("store/audix1/100/received/00000005/voice.wav", 800);
			Run("Retrieve");
			// The migrate runs on cfg itself rather than on a converted copy, so the metadata
			// giving the audio format and file extension is written by hand.
			m_store.Write("cfg/config_metadata", "AudioFormat=" + Config.AUDIO_FORMATS[0], "AudioFileExtension=.wav");
			OLMessagingImpl ol = new OLMessagingImpl();
			ol.ProgressEvent += () => { };
			AudixCommsImpl audix = new AudixCommsImpl("audix1");
			audix.AddSubMapping("100", "400", "ol.example.com", "Acme");
			audix.AddSubMapping("101", "300", "ol.example.com", "Acme");
			ol.MessagingSet.AddSourceSystem(audix);
			ol.MessagingSet.AddTargetSystem(new OLWebImpl(m_server.Host, "ol.example.com", "admin", "secret", true, true, 0));
			MsgFilter filter = MmsMessagingImpl.GetMessageFilter(DateTime.Now, false, true, false, false, false, true, false, false, false, false);

			Assert.Equal(new[] { "Migrate operation completed." }, MessagingStore.RunJob(h => ol.OperationEnd += new OLOperationEndHandler(h),
				() => ol.Migrate(filter, new LinkedList<string>(new[] { "100", "101" }), m_store.Path("cfg"), @"\\ol\share\cfg", false, null)));
			// Only the migrate POSTs that the server recorded in Changes are checked. The mapped
			// sender shows as caller 300, and the unmapped one as address 200 of type 5.
			List<string> sent = m_server.Changes.Where(c => c.StartsWith("POST messages/migrate")).ToList();
			Assert.Contains(sent, c => c.Contains("\"CallerIDNumber\":\"300\"") && c.Contains("\"MsgAddress\":\"1300\",\"MsgAddrType\":1"));
			Assert.Contains(sent, c => c.Contains("\"MsgAddress\":\"200\",\"MsgAddrType\":5"));
		}

		// Sizes in seconds (a fax page 40, text 2 KB a second) per item, and the workbook in the config.
		[Fact]
		public void EstimateShowsMailboxSizes()
		{
			Run("Estimate");

			// 1 is the 8000-sample voice at 8 kHz, and 82 is the two fax pages at 40 each plus the
			// 3000-character text. The total of 86 is 1 + 82 + 3.
			Assert.Equal(new[] { "100 IncomingMessage1 1", "100 ArchivedMessage1 82", "100 Greeting 3", "101 NoMessage 0" },
				Engine.EstimateReport.ReportTable.Rows.Cast<System.Data.DataRow>().Select(r => string.Join(" ", r.ItemArray)));
			// Single: the workbook is found by its name prefix and must be the only match.
			string[] sheet = File.ReadAllLines(Directory.GetFiles(m_store.Path("cfg"), "Messaging Estimate Report*.xls").Single());
			Assert.Contains("Mailbox 100\tSize (secs)", sheet);
			Assert.Contains("\tTotal = 86 secs", sheet);
			Assert.Contains("Total size - 86 secs", sheet);
			// The last event-log row names the saved workbook, whose path begins with the config
			// folder.
			Assert.StartsWith("The report has been saved in file " + m_store.Path("cfg"),
				(string)Log.Instance().EventLogTable.Rows.Cast<CommonDataSet.EventLogRow>().Last()["Description"]);
		}

		[Fact]
		public void SubscribersFromRangeOrFile()
		{
			// The start "098" keeps its three digits while counting up to 101.
			Subscribers subscribers = new Subscribers();
			subscribers.BuildSubscribers("098", "101");
			Assert.Equal(new object[] { "098", "099", "100", "101" }, subscribers.GetSubscribers().ToArray());
			// Loading trims spaces, skips the empty line and replaces the list built from the
			// range.
			File.WriteAllLines(m_store.Path("subs.txt"), new[] { " 100 ", "", "101" });
			Assert.True(subscribers.LoadSubscribers(m_store.Path("subs.txt")));
			Assert.Equal(new object[] { "100", "101" }, subscribers.GetSubscribers().ToArray());

			// A non-digit range start stops Retrieve with one box before any job starts.
			Set("m_rangeStartText", "1a");
			Assert.Contains("Subscriber range start or end is not digit number.", Dialogs.Run(() => Click("Retrieve")).Single());
			// With the file radio selected, the line "10x" fails the load. The box points to the
			// event log, whose last row names the bad extension, and the form ends enabled.
			File.WriteAllLines(m_store.Path("subs.txt"), new[] { "100", "10x" });
			Set("m_subscriberFileText", m_store.Path("subs.txt"));
			Field<RadioButton>(m_form, "m_fileRadio").Checked = true;
			Assert.Equal(string.Format("Failed to load subscribers from path '{0}'. Please see the event log", m_store.Path("subs.txt")),
				Dialogs.Run(() => Click("Estimate")).Single());
			Assert.Equal("Extension '10x' in subscriber file has incorrect format.",
				Log.Instance().EventLogTable.Rows.Cast<CommonDataSet.EventLogRow>().Last()["Description"]);
			Assert.True(m_form.Enabled);
		}

		// The config is zipped beside it, with its size in MB and its name in the zip's named stream.
		[Fact]
		public void ArchiveZipsConfig()
		{
			// Gives the config a file to zip.
			m_store.Write("cfg/100@audix1/Greetings/GreetingMap.txt", "greeting type = AllCall");

			Assert.Equal(new[] { "The configuration has been archived.\nPlease see the event log for the archived file." }, Run("Archive"));

			string zip = m_store.Path("cfg.zip");
			Assert.Equal(1UL, PersistData.ReadSize(zip));
			Assert.Equal("cfg", PersistData.ReadConfigNameFromADS(zip));
		}

		// Cancel on the progress window stops the retrieve after the mailbox in hand.
		[Fact]
		public void CancelStopsRetrieve()
		{
			// Invoke runs the cancel click on the form's thread, which Run keeps pumping. Clicking
			// at the first progress lets mailbox 100 finish and keeps 101 from starting.
			Engine.ProgressEvent += () => m_form.Invoke(new Action(() =>
				Field<Button>(Field<StatusBar>(m_form, "m_statusBar"), "m_buttonCancel").PerformClick()));

			Assert.Equal(new[] { "Retrieval operation has been cancelled!" }, Run("Retrieve"));
			Assert.True(Directory.Exists(m_store.Path("cfg/100@audix1")));
			Assert.False(Directory.Exists(m_store.Path("cfg/101@audix1")));
		}

		// An access key that runs out while mailbox 100 is read: the connection is opened again, 100 is read again
		// and the retrieve completes.
		[Fact]
		public void RetrieveReopensOnInvalidAccessKey()
		{
			ExpiringKey imapi = new ExpiringKey();
			// Replaces the engine's private connection before the form's Retrieve uses it.
			typeof(AudixReaderImpl).GetField("m_imapi", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Engine, imapi);

			Assert.Equal(new[] { "Retrieve completed!" }, Run("Retrieve"));
			// One open fails the headers of 100, then the reopen reads 100 again.
			Assert.Equal(2, imapi.Opens);
			Assert.True(File.Exists(m_store.Path("cfg/100@audix1/Messages/IncomingMessage/12Header.txt")));
		}

		// Its first connection fails the headers of mailbox 100 with an invalid access key, the last error until
		// the next Open.
		private class ExpiringKey : ImapiHandleImpl, ImapiHandle
		{
			/// <summary>
			/// GetMsgHeaders fails only while this count is 1.
			/// </summary>
			public int Opens;
			private string m_error;

			/// <summary>
			/// Naming ImapiHandle again in the base list re-implements the interface, so calls made
			/// through ImapiHandle reach these new methods instead of the base ones.
			/// </summary>
			public new bool Open(string systemId, string trustedServer, string service, string passwd, string externalPasswd)
			{
				Opens++;
				// Cleared on each Open, so after a reopen the base's own last error is reported
				// again.
				m_error = null;
				return base.Open(systemId, trustedServer, service, passwd, externalPasswd);
			}

			public new string GetLastError()
			{
				return m_error ?? base.GetLastError();
			}

			public new bool GetMsgHeaders(string extension, IMAPI_MAILBOX_TYPE msgType, bool firstMsg, EnumMsgHeader enumHeader)
			{
				// Only the first connection and only mailbox 100 fail; 101 and the retry go
				// through.
				if (Opens == 1 && extension == "100")
				{
					m_error = "invalid access key";
					return false;
				}
				return base.GetMsgHeaders(extension, msgType, firstMsg, enumHeader);
			}
		}

		// The failure is in the event log, which its window shows until Clear Log empties it.
		[Fact]
		public void OpenFailsOnWrongPassword()
		{
			Set("m_serverPasswordText", "wrong");

			Assert.Equal(new[] { "Login to service imapi failed: invalid password." }, Run("Retrieve"));
			// A failed login leaves no mailbox folder.
			Assert.False(Directory.Exists(m_store.Path("cfg/100@audix1")));
			Click("Event Log");
			Assert.True(Field<Form>(m_form, "m_eventLog").Visible);
			// The MessagingStore constructor cleared the shared log, so row 0 is this failure.
			CommonDataSet.EventLogRow row = (CommonDataSet.EventLogRow)Log.Instance().EventLogTable.Rows[0];
			Assert.Equal("Error Login to service imapi failed: invalid password.", row.Severity + " " + row["Description"]);
			// Clear Log empties the shared log table itself, not just its window.
			Click("Clear Log");
			Assert.Equal(0, Log.Instance().EventLogTable.Rows.Count);
		}
	}
}
