/*
 * Drives the Officelinx messaging engine through its jobs (connection test, estimate, retrieve,
 * convert, migrate, clearing upload flags, zip and unzip) against the OLServer fixture. It checks
 * the engine's end messages, the files it writes and the requests the server records. Each test
 * gets a fresh MessagingStore for its files, disposed after the test, and a fresh engine. The
 * server fixture is shared by the whole class, so the constructor resets it before each test. The
 * migrate tests first build a converted config with ConvertedConfig, then pass its folder to
 * Migrate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using Galdevia.ProVision.Messaging.MmsMessaging;
using Xunit;

namespace Messaging.Tests
{
	// The jobs of the Officelinx engine (OLMessagingImpl) against the web API of OLServer.
	public class OLMessagingTests : IClassFixture<OLServer>, IDisposable
	{
		private readonly OLServer m_server;
		private readonly MessagingStore m_store = new MessagingStore();
		private readonly OLMessagingImpl m_engine = new OLMessagingImpl();

		public OLMessagingTests(OLServer server)
		{
			m_server = server;
			// The fixture outlives each test, so a failing path set by one test must not carry
			// over, and changes recorded earlier would spoil the request lists compared later.
			m_server.FailPath = null;
			m_server.Changes.Clear();
			// Empty handlers take the engine's progress and cursor events, since no form is
			// attached in these tests.
			m_engine.ProgressEvent += () => { };
			m_engine.SetWaitCursor += (s, e) => { };
			m_engine.SetDefaultCursor += (s, e) => { };
		}

		public void Dispose()
		{
			m_store.Dispose();
		}

		/// <summary>
		/// Connects to the fixture's host for system ol.example.com as admin. Another password
		/// gives a login the server refuses, as TestTargetConnectionLogsIn shows.
		/// </summary>
		private OLWebImpl System(string password = "secret")
		{
			return new OLWebImpl(m_server.Host, "ol.example.com", "admin", password, true, true, 0);
		}

		private List<string> Run(Action start)
		{
			// RunJob supplies a handler that this hooks to OperationEnd, and returns the messages
			// the job ends with. Estimate and convert end through their own events, so their tests
			// call RunJob directly.
			return MessagingStore.RunJob(h => m_engine.OperationEnd += new OLOperationEndHandler(h), start);
		}

		// A converted config of mailbox 300 of ol.example.com: a message, a greeting and a recorded
		// name, in raw audio.
		private string ConvertedConfig()
		{
			// AudixConfig.txt names the system whose mailboxes the config holds. The mailbox
			// folders below are named mailbox@system.
			m_store.Write("sent/AudixConfig.txt", "ol.example.com");
			// The metadata declares the first audio format and the .vox extension that the
			// converted files carry.
			m_store.Write("sent/config_metadata", "AudioFormat=" + Config.AUDIO_FORMATS[0], "AudioFileExtension=.vox");
			// The delivery date is a day ago, before the DateTime.Now given to the filter in
			// Migrate. The header has no uploaded flag yet, which the migrate tests check
			// afterwards.
			m_store.Write("sent/300@ol.example.com/Messages/IncomingMessage/msg1Header.am.txt", "MessageId = msg1", "FileType = 4",
				"DeliveryDate = " + DateTime.Now.AddDays(-1).ToString("r"), "Subject = Hello", "Urgent = true", "from = 5551234", "to = ");
			m_store.Write("sent/300@ol.example.com/Messages/IncomingMessage/msg1.vox", "audio");
			m_store.Write("sent/300@ol.example.com/Greetings/External Personal.vox", "audio");
			m_store.Write("sent/300@ol.example.com/Greetings/Name.vox", "audio");
			return m_store.Path("sent");
		}

		// Migrates the config's mailbox 300 to mailbox 400 of the same system.
		private List<string> Migrate(string config)
		{
			OLWebImpl source = System();
			// Maps source mailbox 300 to target 400 for company Acme. The requests checked in
			// MigrateSendsMailboxToTarget address mailboxes/1400.
			source.AddSubMapping("300", "400", "ol.example.com", "Acme");
			m_engine.MessagingSet.AddSourceSystem(source);
			m_engine.MessagingSet.AddTargetSystem(System());
			MsgFilter filter = MmsMessagingImpl.GetMessageFilter(DateTime.Now, false, true, true, true, true, true, true, true, true, true);
			// Only mailbox 300 is migrated. The UNC path is passed as the config's location on the
			// share, beside the local folder that is read and whose headers get the uploaded flag.
			return Run(() => m_engine.Migrate(filter, new LinkedList<string>(new[] { "300" }), config, @"\\ol\share\sent", false, null));
		}

		[Fact]
		public void TestTargetConnectionLogsIn()
		{
			OLSystemSet set = new OLSystemSet();
			set.AddTargetSystem(System());
			string info;

			// The info text is the assertion message, so a failed login shows the server's reply.
			Assert.True(OLMessagingImpl.TestTargetConnection(set, "ol.example.com", out info), info);
			Assert.Equal("Galdevia Messaging connected.", info);

			set = new OLSystemSet();
			// A wrong password makes the fixture answer 401, and the info text carries that
			// status.
			set.AddTargetSystem(System("wrong"));
			Assert.False(OLMessagingImpl.TestTargetConnection(set, "ol.example.com", out info));
			Assert.Contains("(401) Unauthorized", info);
		}

		[Fact]
		public void EstimateListsMessagesAndGreetings()
		{
			Range range;
			// The range covers 300, which the server knows under Acme, and 301, which it does not.
			// The estimate still completes and logs the missing subscriber.
			Range.ParseRange("300-301", out range);

			List<string> messages = MessagingStore.RunJob(h => m_engine.EstimateEnd += new OLEstimateEndHandler(h),
				() => m_engine.Estimate(System(), DateTime.Now.AddDays(-7), "Acme", 1, m_store.Path("cfg"), range, "+01:00", true, true, true, true, true, true, false));

			Assert.Equal(new[] { "Estimate operation completed." }, messages);
			// One report row per item of mailbox 300, with its cells joined by spaces. The
			// greeting and recorded name have no info in their last cell.
			Assert.Equal(new[] { "300 IncomingMessage1 16", "300 Greeting1 Info not available", "300 Recorded Name Info not available" },
				m_engine.MostRecentEstimate.ReportTable.Rows.Cast<System.Data.DataRow>().Select(r => string.Join(" ", r.ItemArray)));
			Assert.Contains("Subscriber 301 does not exist.", File.ReadAllText(m_store.Path("cfg/Log.xml")));

			// The company's subscribers of the range are found by extension and company.
			RetrieveSubscriberData sData = new RetrieveSubscriberData("ol.example.com");
			// After loading by range and company, GetMailboxDetails finds 300 only under Acme and
			// never finds 301.
			sData.LoadSubscriberData(range, "Acme", System(), "Estimate");
			MailboxDetails details;
			Assert.True(sData.GetMailboxDetails("300", "Acme", out details));
			Assert.Equal("Acme", details.Company);
			Assert.False(sData.GetMailboxDetails("300", "Other", out details));
			Assert.False(sData.GetMailboxDetails("301", "Acme", out details));

			// A config that cannot be created ends the estimate with the error.
			m_store.Write("file", "x");
			// A regular file named file is in the way, so the folder file/cfg cannot be created.
			// The single end message names that path, and no estimate result is kept.
			messages = MessagingStore.RunJob(h => m_engine.EstimateEnd += new OLEstimateEndHandler(h),
				() => m_engine.Estimate(System(), DateTime.Now.AddDays(-7), "Acme", 1, m_store.Path("file/cfg"), range, "+01:00", true, true, true, true, true, true, false));
			Assert.Contains(m_store.Path("file"), messages.Single());
			Assert.Null(m_engine.MostRecentEstimate);
		}

		// Messages and greetings are copied from the system's data folder, the headers from the API.
		[Fact]
		public void RetrieveCopiesMailboxFromDataFolder()
		{
			// The data folder holds mailbox folder 7, with voice messages under Messages/7/Voice
			// and greetings under Prompts/Personal/7. The assertions below find these files in
			// mailbox 300's folder.
			m_store.Write("data/Messages/7/Voice/msg1.vox", "message");
			m_store.Write("data/Prompts/Personal/7/g1.vox", "greeting");
			m_store.Write("data/Prompts/Personal/7/n1.vox", "name");
			// The subscriber list file names the mailboxes to retrieve, one per line.
			File.WriteAllLines(m_store.Path("subs.txt"), new[] { "300" });

			List<string> messages = Run(() => m_engine.Retrieve(System(), DateTime.Now, "Acme", 1, m_store.Path("data"), m_store.Path("cfg"),
				m_store.Path("subs.txt"), "+01:00", true, true, true, true, true, true, true));

			Assert.Equal(new[] { "Retrieve operation completed." }, messages);
			string mailbox = m_store.Path("cfg/300@ol.example.com");
			Assert.Equal("message", File.ReadAllText(Path.Combine(mailbox, "Messages/IncomingMessage/msg1.vox")).Trim());
			string[] header = File.ReadAllLines(Path.Combine(mailbox, "Messages/IncomingMessage/msg1Header.am.txt"));
			Assert.Contains("Subject = Hello", header);
			Assert.Contains("from = 5551234", header);
			// The to line carries the subscriber's name and address, which are not in the data
			// folder.
			Assert.Contains("to = \"Lee Ann\" <300@ol.example.com>", header);
			Assert.Equal("greeting", File.ReadAllText(Path.Combine(mailbox, "Greetings/External Personal.vox")).Trim());
			Assert.Equal("name", File.ReadAllText(Path.Combine(mailbox, "Greetings/Name.vox")).Trim());
			Assert.Equal("ol.example.com", File.ReadAllText(m_store.Path("cfg/AudixConfig.txt")).Trim());
		}

		// A retrieved MM mailbox is converted to raw A-law files (.vox) for Officelinx.
		[Fact]
		public void ConvertWritesRawAudio()
		{
			m_store.Write("cfg/AudixConfig.txt", "mm.example.com");
			m_store.Write("cfg/100@mm.example.com/Messages/IncomingMessage/00000001Header.mm.txt", "Message-Context = voice-message",
				"Date = " + DateTime.Now.AddDays(-1).ToString("r"), "MessageID = 00000001");
			// Writes WAV files of the given lengths into the retrieved MM mailbox. The converted
			// .vox files below are expected to be 800 and 400 bytes.
			m_store.Wave("cfg/100@mm.example.com/Messages/IncomingMessage/00000001Audio_1700000000.wav", 800);
			m_store.Wave("cfg/100@mm.example.com/Greetings/umPersonalGreeting1.wav", 400);
			// The greeting map is expected to be copied into the converted config.
			m_store.Write("cfg/100@mm.example.com/Greetings/GreetingMap.mm.txt", "RNA_GRT_TAG = 1");
			MsgFilter filter = MmsMessagingImpl.GetMessageFilter(DateTime.Now, false, true, true, true, true, true, true, true, true, true);

			// The output folder alaw sits beside cfg. The second audio format is the one written
			// to the metadata as G.711 A-law.
			List<string> messages = MessagingStore.RunJob(h => m_engine.OperationConvertEnd += new OLOperationEndHandler(h),
				() => m_engine.Convert(filter, new LinkedList<string>(new[] { "100" }), m_store.Path("cfg"), "alaw", Config.AUDIO_FORMATS[1], true));

			Assert.Equal(new[] { "Conversion operation completed." }, messages);
			Assert.Equal(new[] { "AudioFormat=G.711 A-law", "AudioFileExtension=.vox" }, File.ReadAllLines(m_store.Path("alaw/config_metadata")));
			Assert.Equal(800, new FileInfo(m_store.Path("alaw/100@mm.example.com/Messages/IncomingMessage/00000001Audio_1700000000.vox")).Length);
			Assert.Equal(400, new FileInfo(m_store.Path("alaw/100@mm.example.com/Greetings/umPersonalGreeting1.vox")).Length);
			Assert.True(File.Exists(m_store.Path("alaw/100@mm.example.com/Greetings/GreetingMap.mm.txt")));
		}

		// Mailbox 300 goes to mailbox 400 through the subscriber map: the message, the recorded name
		// and the greeting from the remote config path, then the mailbox's tutorial setting.
		[Fact]
		public void MigrateSendsMailboxToTarget()
		{
			string sent = ConvertedConfig();
			List<string> messages = Migrate(sent);

			Assert.Equal(new[] { "Migrate operation completed." }, messages);
			// Logout requests are left out, and only the first two words of each change (method
			// and path) are compared.
			List<string> changes = m_server.Changes.Where(c => !c.StartsWith("POST logout")).ToList();
			// The message goes first, then two greeting uploads for the target mailbox, then the
			// mailbox update.
			Assert.Equal(new[] { "POST messages/migrate", "POST mbxgreetings/1400/greetings/migrate", "POST mbxgreetings/1400/greetings/migrate", "PUT mailboxes/1400" },
				changes.Select(c => string.Join(" ", c.Split(' ').Take(2))));
			Assert.Contains("msg1.vox", changes[0]);
			Assert.Contains("\"Urgent\":true", changes[0]);
			Assert.Contains("\"GreetingName\":\"External Personal\"", changes[2]);
			// A successful migrate marks the local header uploaded, with the key written in lower
			// case.
			Assert.Contains("uploadedflag = true", File.ReadAllLines(Path.Combine(sent, "300@ol.example.com/Messages/IncomingMessage/msg1Header.am.txt")));
		}

		[Fact]
		public void MigrateReportsServerError()
		{
			string sent = ConvertedConfig();
			// Requests to this path fail with a 500, so the job ends with errors and the header
			// stays unmarked.
			m_server.FailPath = "messages/migrate";
			List<string> messages = Migrate(sent);

			Assert.Equal(new[] { "Errors occurred during the previous operation." }, messages);
			string log = File.ReadAllText(Path.Combine(sent, "Log.xml"));
			Assert.Contains("IXMError", log);
			Assert.Contains("(500) Internal Server Error", log);
			Assert.DoesNotContain("uploadedflag = true", File.ReadAllLines(Path.Combine(sent, "300@ol.example.com/Messages/IncomingMessage/msg1Header.am.txt")));
		}

		[Fact]
		public void ClearUploadFlagsOfConfig()
		{
			string sent = ConvertedConfig();
			// The flag is appended in mixed case. Clearing it leaves an empty lower-case entry.
			File.AppendAllText(Path.Combine(sent, "300@ol.example.com/Messages/IncomingMessage/msg1Header.am.txt"), "UploadedFlag = true\n");

			Assert.Equal(new[] { "Clear Upload Flags operation completed." }, Run(() => m_engine.ClearUploadFlags(new LinkedList<string>(new[] { "300" }), sent)));
			Assert.Contains("uploadedflag = ", File.ReadAllLines(Path.Combine(sent, "300@ol.example.com/Messages/IncomingMessage/msg1Header.am.txt")));
		}

		[Fact]
		public void ArchiveAndUnzipConfig()
		{
			string sent = ConvertedConfig();

			Assert.Equal(new[] { "Zip operation completed." }, Run(() => m_engine.Archive(sent)));
			// The config name read back from the zip is its folder name, sent.
			Assert.Equal("sent", PersistData.ReadConfigNameFromADS(sent + ".zip"));
			Directory.CreateDirectory(m_store.Path("restored"));
			// Unzipping into restored recreates the sent folder with its files.
			Run(() => m_engine.Unzip(Config.UnzipExe, string.Format("-q \"{0}\" -d \"{1}\"", sent + ".zip", m_store.Path("restored"))));
			Assert.Equal("ol.example.com", File.ReadAllText(m_store.Path("restored/sent/AudixConfig.txt")).Trim());
		}
	}
}
