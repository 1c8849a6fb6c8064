/*
 * Tests the messaging data classes over a fresh MessagingStore. The event log is saved and
 * reloaded into its window. Audix header and greeting map files are written by one set of classes
 * and parsed by another. A RecordTable subscriber table serves as a source system mapped onto a
 * target. System sets are written to and loaded from a registry key of their own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using Galdevia.ProVision.PvnData;
using Galdevia.ProVision.Messaging.Common.MessagingUI;
using Galdevia.ProVision.Messaging.MmsMessaging;
using Microsoft.Win32;
using MMSIMAPCOM;
using Xunit;
using Severity = Galdevia.ProVision.Messaging.Common.MessagingData.Severity;

namespace Messaging.Tests
{
	// The files and settings the messaging tools keep: the event log, Audix header and greeting
	// map files, and the messaging systems in the registry.
	public class MessagingDataTests : IDisposable
	{
		/// <summary>
		/// xUnit makes one instance per test, so each test gets its own store folder and registry
		/// setting; Dispose removes the folder and restores the setting.
		/// </summary>
		private readonly MessagingStore m_store = new MessagingStore();

		public void Dispose()
		{
			m_store.Dispose();
		}

		// The log is saved as Log.xml and shown again by the event log window.
		[Fact]
		public void EventLogSavedAndShownAgain()
		{
			// The first call fills {0} with 100; the second gives no severity and reads back as
			// Info.
			Log.Instance().LogEvent(Severity.Warning, "Upload", "Mailbox {0} skipped", "100");
			Log.Instance().LogEvent("Upload", "done");
			Directory.CreateDirectory(m_store.Path("cfg"));
			string file = m_store.Path("cfg/Log.xml");
			Assert.True(Log.Instance().Save(file));
			// Loading a path with no file empties the table, so the rows checked below can only
			// come from the form's LoadLog.
			Log.Instance().Load(m_store.Path("other.xml"));
			Assert.Equal(0, Log.Instance().EventLogTable.Rows.Count);

			EventLogForm form = new EventLogForm("MM Sender");
			// LoadLog gets the folder and finds Log.xml in it, as the window title shows.
			form.LoadLog(m_store.Path("cfg"));

			Assert.Equal("MM Sender - " + file, form.Text);
			CommonDataSet.EventLogRow[] rows = Log.Instance().EventLogTable.Rows.Cast<CommonDataSet.EventLogRow>().ToArray();
			Assert.Equal(new[] { "Warning Mailbox 100 skipped", "Info done" }, rows.Select(r => r.Severity + " " + r["Description"]));
			Assert.True(rows[1].Time > rows[0].Time);
			// Detaches the form from the Log singleton, which outlives this test.
			Log.Instance().SetDisplayForm(null);
		}

		// An Audix reader's header and greeting map files, read back by the MM engine.
		[Fact]
		public void AudixHeaderAndGreetingMapReadBack()
		{
			// Written with Retrieve as the tool name and read back below with Upload.
			MsgHeader header = new MsgHeader("Retrieve");
			header.MessageId = 7;
			header.MessageType = MSG_TYPE.IncomingMessage;
			header.PrimaryMedia = MSG_FORMAT.Audio;
			header.Priority = PRIORITY_STATUS.Urgent;
			header.Privacy = PRIVACY_STATUS.Private;
			header.MsgTime = "2024-01-31 15:45:00";
			// An offset of +01:00 with daylight saving 0 comes back as +0100 at the end of
			// MessageDate.
			header.AudixTimeZone = "+01:00";
			header.AudixDaylightSaving = "0";
			header.MessageStatus = MSG_STATUS.New.ToString();
			header.Save(m_store.Path("7Header.txt"));
			GreetingMap map = new GreetingMap("Retrieve");
			map.GreetingType = GreetingMap.GREETING_TYPE.BusyNoAnswer;
			// Ids 1 and 2 point to Greeting1.wav and Greeting2.wav written below; for version 5.2
			// they come back keyed GT_TUI_ANY and the next greeting type.
			map.BusyGreetingId = 1;
			map.NoAnswerGreetingId = 2;
			Directory.CreateDirectory(m_store.Path("Greetings"));
			map.Save(m_store.Path("Greetings/GreetingMap.txt"));
			m_store.Wave("Greetings/Greeting1.wav", 10);
			m_store.Wave("Greetings/Greeting2.wav", 10);

			AudixMsgHeader read = new AudixMsgHeader(new MailboxDetails("100@audix", "200", null), "Upload");
			Assert.True(read.Load(m_store.Path("7Header.txt"), "Upload"));
			Assert.Equal("7", read.MessageID);
			Assert.Equal("Wed, 31 Jan 2024 15:45:00 +0100", read.MessageDate);
			// An incoming audio message reads back with the mail type voice-message.
			Assert.Equal("voice-message", read.MailType);
			Assert.True(read.IsUrgent() && read.IsPrivate() && read.IsNew());
			AudixGreetingMap greetings = new AudixGreetingMap();
			Assert.True(greetings.Load(m_store.Path("Greetings/GreetingMap.txt"), "Upload"));
			Dictionary<GREETING_TYPE, string> files = greetings.GetGreetingFileMap(m_store.Path("Greetings"), MM_VERSION.VERSION_5_2);
			Assert.Equal(m_store.Path("Greetings/Greeting1.wav"), files[GREETING_TYPE.GT_TUI_ANY]);
			Assert.Equal(m_store.Path("Greetings/Greeting2.wav"), files[GREETING_TYPE.GT_TUI_ANY + 1]);
		}

		// A ProVision subscriber table stands for a source system: its mail addresses map through
		// the subscriber map to the target's mailboxes. A subscriber without an address is known by
		// its mailbox.
		[Fact]
		public void TableSourceMapsMailAddressesToTarget()
		{
			// The current ProjectsPath is kept so the finally can restore it, or delete it if
			// there was none.
			object projects = BaseConfig.PVRegKey.GetValue("ProjectsPath");
			BaseConfig.PVRegKey.SetValue("ProjectsPath", m_store.Path("projects"));
			try
			{
				// The folder names follow project lab, system mm and config c1, the names given to
				// MmsLocalImpl below, so the source finds its table there.
				Directory.CreateDirectory(m_store.Path("projects/lab.prj/mm.vai/c1.cfg"));
				RecordTable table = new RecordTable(m_store.Path("projects/lab.prj/mm.vai/c1.cfg/mms subscriber.tbl"));
				table.Open();
				// Only this record carries a mail address; the next two hold a mailbox value only.
				table.Append(new Dictionary<int, string> { { 0x02ff01, "100" }, { 0x55ff01, "anne@local.example.com" } });
				table.Append(new Dictionary<int, string> { { 0x02ff01, "101" } });
				table.Append(new Dictionary<int, string> { { 0x02ff01, "102" } });
				table.Close();
				MessagingSystemSet set = new MessagingSystemSet();
				MmsLocalImpl source = new MmsLocalImpl("local.example.com", "", "lab", "mm", "c1");
				// 100-102 maps one to one onto 200-202, so mailbox 100 becomes 200 on
				// mm.example.com.
				source.AddSubMapping("100-102", "200-202", "mm.example.com");
				set.AddSourceSystem(source);
				set.AddTargetSystem(new MmsCommsImpl("localhost", "mm.example.com", 143, 389, "ts", "secret", false, false, 0));

				// Lookups follow Initialise, once the set holds both systems.
				set.Initialise();

				// The address resolves to mailbox 100 through the table, and then to 200 through
				// the map.
				Assert.Equal("200@mm.example.com", set.GetMappedMailAddress("anne@local.example.com"));
				// Mailbox 101 has no address, and GetMailbox returns the mailbox unchanged.
				Assert.Equal("101", source.GetMailbox("101"));
				// An address missing from the table maps to null rather than throwing.
				Assert.Null(set.GetMappedMailAddress("bob@local.example.com"));
			}
			finally
			{
				// A null from GetValue means there was no value, so it is deleted again and the
				// test leaves no setting behind.
				if (projects == null)
				{
					BaseConfig.PVRegKey.DeleteValue("ProjectsPath", false);
				}
				else
				{
					BaseConfig.PVRegKey.SetValue("ProjectsPath", projects);
				}
			}
		}

		// Systems are saved under the tool's key and load again: the MM trusted server password is
		// kept encrypted, the Officelinx target keeps its domain.
		[Fact]
		public void SystemSetsSurviveTheRegistry()
		{
			// The key ends with the store folder's random name, so each run writes under a subkey
			// of its own; the finally deletes the whole tree.
			RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Galdevia\Messaging\Test" + Path.GetFileName(m_store.Root));
			try
			{
				MessagingSystemSet set = new MessagingSystemSet();
				// The final 5 reads back as TimeOffsetLocalMM.
				MmsCommsImpl target = new MmsCommsImpl("localhost", "mm.example.com", 143, 389, "ts", "secret", false, false, 5);
				// 100-199 onto 200-299: target mailbox 250 maps back to source 150, as asserted
				// below.
				target.AddSubMapping("100-199", "200-299", "mm.example.com");
				set.AddTargetSystem(target);
				set.WriteToRegistry(key);
				OLSystemSet olSet = new OLSystemSet();
				olSet.AddTargetSystem(new OLWebImpl("127.0.0.1:1", "ol.example.com", "admin", "secret", true, false, 0));
				// Both sets write under the same key; the MM set's target lands in
				// MessagingSystem\Target0.
				olSet.WriteToRegistry(key);

				// The stored value differs from the plain password while the loaded one equals it,
				// so the password is encrypted on write and decrypted on load.
				string stored = (string)key.OpenSubKey(@"MessagingSystem\Target0").GetValue("Pswd");
				Assert.NotEqual("secret", stored);
				MessagingSystemSet loaded = new MessagingSystemSet();
				loaded.LoadFromRegistry(key);
				CommsInterface comms;
				Assert.True(loaded.GetTargetSystem("mm.example.com", out comms));
				Assert.Equal("secret", comms.MMDetails.TrustedServerPswd);
				Assert.Equal(5, comms.TimeOffsetLocalMM);
				// The loaded target also serves as a source interface, so its reverse map can be
				// queried.
				Assert.Equal("150", ((SourceSystemIf)comms).GetSourceMailbox("250", "mm.example.com"));
				OLSystemSet olLoaded = new OLSystemSet();
				olLoaded.LoadFromRegistry(key);
				Assert.Equal(new[] { "ol.example.com" }, olLoaded.GetTargetList());
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree(@"Software\Galdevia\Messaging\Test" + Path.GetFileName(m_store.Root));
			}
		}
	}
}
