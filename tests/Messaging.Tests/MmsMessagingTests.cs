/*
 * Runs each job of the MM engine directly, without a form, against the "localhost" MM system that
 * MessagingStore writes. It checks the completion messages, the files in the config folders and
 * the store after uploads. Each test has its own store folder and engine, and the helpers wait for
 * an engine end event while pumping messages, so any box a job raises is answered and its text
 * returned. Jobs chain through the file system: a retrieve writes a config, a convert writes a
 * sibling folder that the engine keeps as SendConfigPath, and an upload reads that folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using Galdevia.ProVision.Messaging.Common.MessagingUI;
using Galdevia.ProVision.Messaging.MmsMessaging;
using ProVision.Tests;
using Xunit;

namespace Messaging.Tests
{
	// The jobs of the MM engine (MmsMessagingImpl) on the MM system the stand-ins keep.
	public class MmsMessagingTests : IDisposable
	{
		private readonly MessagingStore m_store = new MessagingStore();
		private readonly MmsMessagingImpl m_engine = new MmsMessagingImpl();

		public MmsMessagingTests()
		{
			// No-op handlers, so each of these events has a subscriber when the engine raises it.
			m_engine.ProgressEvent += () => { };
			m_engine.SetWaitCursor += (s, e) => { };
			m_engine.SetDefaultCursor += (s, e) => { };
		}

		public void Dispose()
		{
			m_store.Dispose();
		}

		/// <summary>
		/// A new connection on each call; the password argument picks the right or a wrong
		/// trusted-server password.
		/// </summary>
		private static MmsCommsImpl System(string password = "secret")
		{
			return new MmsCommsImpl("localhost", "mm.example.com", 143, 389, "ts", password, false, false, 0);
		}

		private List<string> Run(Action start)
		{
			// Waits on OperationEnd. Estimate and Convert end with other events, so those tests
			// call RunJob themselves.
			return MessagingStore.RunJob(h => m_engine.OperationEnd += new OperationEndHandler(h), start);
		}

		private List<string> Retrieve(string cfg, string subscribers)
		{
			// The space-separated list becomes one subscriber per line of subs.txt, and all seven
			// item flags are on.
			File.WriteAllLines(m_store.Path("subs.txt"), subscribers.Split(' '));
			return Run(() => m_engine.Retrieve(System(), DateTime.Now, cfg, m_store.Path("subs.txt"), true, true, true, true, true, true, true));
		}

		[Fact]
		public void TestTargetConnectionNeedsTrustedServerPassword()
		{
			MessagingSystemSet set = new MessagingSystemSet();
			set.AddTargetSystem(System());
			string info;

			Assert.True(MmsMessagingImpl.TestTargetConnection(set, "mm.example.com", out info));
			// Two subscribers: mailboxes 100 and 200 of the store.
			Assert.Equal("Msg Version: VERSION_5_2\nNumber of subscribers: 2\n\n", info);

			set = new MessagingSystemSet();
			set.AddTargetSystem(System("wrong"));
			// The wrong password fails the test, and info carries the error text.
			Assert.False(MmsMessagingImpl.TestTargetConnection(set, "mm.example.com", out info));
			Assert.Contains("Invalid credentials", info);
		}

		[Fact]
		public void PrevailingAudioFormatOfEachTarget()
		{
			MessagingSystemSet set = new MessagingSystemSet();
			set.AddTargetSystem(System());

			// Taken from the store's AudioFormat line for the target's domain.
			Assert.Equal("mm.example.com: G.711 mu-law\n\n", MmsMessagingImpl.GetPrevailingAudioFormat(set, "Audio Format"));
		}

		// A range of mailboxes is estimated item by item (101 has no subscriber), and the report
		// is written to a workbook in the config.
		[Fact]
		public void EstimateFillsReportAndWorkbook()
		{
			string cfg = m_store.Path("cfg");
			Range range;
			Range.ParseRange("100-101", out range);

			List<string> messages = MessagingStore.RunJob(h => m_engine.EstimateEnd += new EstimateEndHandler(h),
				() => m_engine.Estimate(System(), DateTime.Now, cfg, range, true, true, true, true, true, true, true));

			Assert.Equal(new[] { "Estimate operation completed." }, messages);
			EstimateReport report = m_engine.MostRecentEstimate;
			// Sizes in KB are taken from the bytes: 8000 samples of 2 bytes give 16, and the
			// greetings of 4000 and 2000 samples give 8 and 4. The recorded name gets no row, and
			// the total is 28.
			Assert.Equal(new[] { "100 IncomingMessage1 16", "100 Greeting1 8", "100 Greeting2 4" },
				report.ReportTable.Rows.Cast<System.Data.DataRow>().Select(r => string.Join(" ", r.ItemArray)));
			Assert.Contains("Subscriber 101 does not exist.", File.ReadAllText(Path.Combine(cfg, "Log.xml")));

			// Run under Dialogs.Run so that any box the report shows is answered.
			Dialogs.Run(new MessageExcelReport(report, "mm.example.com", cfg, "Estimate").DisplayReport);
			string[] sheet = File.ReadAllLines(Directory.GetFiles(cfg, "Messaging Estimate Report*.xls").Single());
			Assert.Contains("Mailbox 100\tSize (KB)", sheet);
			Assert.Contains("\tTotal = 28 KB", sheet);
			Assert.Contains("Total size - 28 KB", sheet);

			// A config that cannot be created ends the estimate with the error.
			m_store.Write("file", "x");
			// A folder under a plain file cannot be made. The one message names that file, and
			// MostRecentEstimate goes back to null.
			messages = MessagingStore.RunJob(h => m_engine.EstimateEnd += new EstimateEndHandler(h),
				() => m_engine.Estimate(System(), DateTime.Now, m_store.Path("file/cfg"), range, true, true, true, true, true, true, true));
			Assert.Contains(m_store.Path("file"), messages.Single());
			Assert.Null(m_engine.MostRecentEstimate);
		}

		// Mailbox 100 is read, converted to mu-law, sent to mailbox 200 through the subscriber map
		// and read back from there.
		[Fact]
		public void RetrieveConvertUploadRetrieveRoundTrip()
		{
			// Kept under projects because the convert writes its output as a sibling of cfg, here
			// projects/mulaw.
			string cfg = m_store.Path("projects/cfg");
			Assert.Equal(new[] { "Retrieve operation completed." }, Retrieve(cfg, "100"));
			string mailbox = Path.Combine(cfg, "100@mm.example.com");
			Assert.Contains("Subject = Voice Message from 5551234", File.ReadAllLines(Path.Combine(mailbox, "Messages/IncomingMessage/00000001Header.mm.txt")));
			// The greetings 0.wav and 1.wav become umPersonalGreeting1 and umPleaseHoldPrompt1.
			Assert.Equal(new[] { "GreetingMap.mm.txt", "RecordedName.wav", "umPersonalGreeting1.wav", "umPleaseHoldPrompt1.wav" },
				Directory.GetFiles(Path.Combine(mailbox, "Greetings")).Select(Path.GetFileName).OrderBy(f => f));

			MsgFilter filter = MmsMessagingImpl.GetMessageFilter(DateTime.Now, false, true, true, true, true, true, true, true, true, true);
			List<string> messages = MessagingStore.RunJob(h => m_engine.OperationConvertEnd += new OperationEndHandler(h),
				() => m_engine.Convert(filter, new LinkedList<string>(new[] { "100" }), cfg, "mulaw", Config.AUDIO_FORMATS[0]));
			Assert.Equal(new[] { "Conversion operation completed." }, messages);
			// The folder named by Convert's fourth argument, beside the config it read.
			string converted = m_engine.SendConfigPath;
			Assert.Equal(m_store.Path("projects/mulaw"), converted);
			Assert.Equal("AudioFormat=G.711 mu-law", File.ReadLines(Path.Combine(converted, "config_metadata")).First());
			string audio = Directory.GetFiles(Path.Combine(converted, "100@mm.example.com/Messages/IncomingMessage"), "*.wav").Single();
			// A format tag of 7 (mu-law) at byte 20, where the written waves have 1.
			Assert.Equal(7, BitConverter.ToInt16(File.ReadAllBytes(audio), 20));

			m_engine.MessagingSet.AddTargetSystem(System());
			MmsCommsImpl source = System();
			// Mailbox 100 maps to 200 on the same domain, so the message goes back into the same
			// store.
			source.AddSubMapping("100", "200", "mm.example.com");
			m_engine.MessagingSet.AddSourceSystem(source);
			Assert.Equal(new[] { "Upload operation completed." }, Run(() => m_engine.Upload(filter, new LinkedList<string>(new[] { "100" }), converted, false)));
			// The upload marks the header in the converted config, with the key written in lower
			// case.
			Assert.Contains("uploadedflag = true", File.ReadAllLines(Path.Combine(converted, "100@mm.example.com/Messages/IncomingMessage/00000001Header.mm.txt")));

			string back = m_store.Path("projects/back");
			Assert.Equal(new[] { "Retrieve operation completed." }, Retrieve(back, "200"));
			mailbox = Path.Combine(back, "200@mm.example.com");
			Assert.Contains("Subject = Voice Message from 5551234", File.ReadAllLines(Path.Combine(mailbox, "Messages/IncomingMessage/00000001Header.mm.txt")));
			// Unlike the first retrieve, mailbox 200 now also has the greeting rules file the
			// upload wrote.
			Assert.Equal(new[] { "GreetingMap.mm.txt", "RecordedName.wav", "umGreetingRulesXML.xml", "umPersonalGreeting1.wav", "umPleaseHoldPrompt1.wav" },
				Directory.GetFiles(Path.Combine(mailbox, "Greetings")).Select(Path.GetFileName).OrderBy(f => f));
			Assert.Equal(7, BitConverter.ToInt16(File.ReadAllBytes(Path.Combine(mailbox, "Greetings/umPersonalGreeting1.wav")), 20));
		}

		// A rules file without rules leaves the personal greeting active; a rule makes the optional greetings active.
		[Fact]
		public void OptionalGreetingActiveOnlyByRule()
		{
			m_store.Write("grt/umGreetingRulesXML.xml", "<Rules></Rules>");
			m_store.Wave("grt/umPersonalGreeting1.wav", 100);
			MmsCommsImpl mm = System();
			// Initialise and ConnectToDirectory come before GenerateGreetingRulesValues, which
			// writes subscriber 200's settings to the store.
			mm.Initialise();
			mm.ConnectToDirectory();

			new MmGreetingMap().GenerateGreetingRulesValues(mm, m_store.Path("grt"), "200", true, false);
			Assert.Contains("msgActiveGreeting = PERSONAL", File.ReadAllLines(m_store.Path("store/localhost/200/subscriber.txt")));

			// A rule that plays greeting 2 for any call is what switches the active greeting to
			// OPTIONAL.
			m_store.Write("grt/umGreetingRulesXML.xml", "<Rules><Rule><Predicate><PlayedIf calltype=\"any\" playedduring=\"any\" callresponse=\"any\"/>" +
				"</Predicate><Action><PlayGreeting number=\"2\"/></Action></Rule></Rules>");
			new MmGreetingMap().GenerateGreetingRulesValues(mm, m_store.Path("grt"), "200", true, false);
			Assert.Contains("msgActiveGreeting = OPTIONAL", File.ReadAllLines(m_store.Path("store/localhost/200/subscriber.txt")));
		}

		[Fact]
		public void ClearUploadFlagsOfConfig()
		{
			string cfg = m_store.Path("cfg");
			// AudixConfig.txt names the system of the config, just as the Audix retrieve writes
			// it.
			m_store.Write("cfg/AudixConfig.txt", "mm.example.com");
			m_store.Write("cfg/100@mm.example.com/Messages/IncomingMessage/00000001Header.mm.txt", "MessageID = 00000001", "UploadedFlag = true");

			Assert.Equal(new[] { "Clear Upload Flags operation completed." }, Run(() => m_engine.ClearUploadFlags(new LinkedList<string>(new[] { "100" }), cfg)));
			// The flag's value is emptied, with the key written in lower case.
			Assert.Contains("uploadedflag = ", File.ReadAllLines(Path.Combine(cfg, "100@mm.example.com/Messages/IncomingMessage/00000001Header.mm.txt")));
		}

		// The config is zipped beside it, with its size and name in the zip's named stream, and
		// unzipped again.
		[Fact]
		public void ArchiveAndUnzipConfig()
		{
			m_store.Write("projects/cfg/100@mm.example.com/Greetings/GreetingMap.mm.txt", "rna_grt_tag = 1");

			List<string> messages = Run(() => m_engine.Archive(m_store.Path("projects/cfg")));

			Assert.Equal(new[] { "Zip operation completed." }, messages);
			string zip = m_store.Path("projects/cfg.zip");
			Assert.Equal(1UL, PersistData.ReadSize(zip));
			Assert.Equal("cfg", PersistData.ReadConfigNameFromADS(zip));
			Directory.CreateDirectory(m_store.Path("restored"));
			// Quiet unzip into restored; the zip holds the cfg folder by name, so the file comes
			// back under restored/cfg.
			Run(() => m_engine.Unzip(Config.UnzipExe, string.Format("-q \"{0}\" -d \"{1}\"", zip, m_store.Path("restored"))));
			Assert.Equal("rna_grt_tag = 1", File.ReadAllText(m_store.Path("restored/cfg/100@mm.example.com/Greetings/GreetingMap.mm.txt")).Trim());
		}

		[Fact]
		public void RetrieveFailsOnBadPasswordAndSkipsUnknownSubscriber()
		{
			string cfg = m_store.Path("cfg");
			Directory.CreateDirectory(cfg);
			File.WriteAllLines(m_store.Path("subs.txt"), new[] { "100" });

			List<string> messages = Run(() => m_engine.Retrieve(System("wrong"), DateTime.Now, cfg, m_store.Path("subs.txt"), true, true, true, true, true, true, true));

			// The bad password ends the job with one message and creates no mailbox folder.
			Assert.Contains("Invalid credentials", messages.Single());
			Assert.False(Directory.Exists(Path.Combine(cfg, "100@mm.example.com")));

			// An unknown subscriber is only logged; the retrieve still completes.
			Assert.Equal(new[] { "Retrieve operation completed." }, Retrieve(cfg, "300"));
			Assert.Contains("Subscriber 300 does not exist.", File.ReadAllText(Path.Combine(cfg, "Log.xml")));

			// As in the estimate test, a config under a plain file ends the retrieve with one
			// message naming that file.
			m_store.Write("file", "x");
			Assert.Contains(m_store.Path("file"), Retrieve(m_store.Path("file/cfg"), "100").Single());
		}
	}
}
