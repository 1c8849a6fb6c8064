using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using Microsoft.Win32;
using ProVision.Tests;

namespace Messaging.Tests
{
	// A folder for one test: the MM store the stand-ins read (MessagingStore setting), configs and
	// an MM system "localhost" (domain mm.example.com, version 5.2, trusted server ts/secret) with
	// mailbox 100 (a voice message, two greetings, a recorded name) and an empty mailbox 200.
	public class MessagingStore : IDisposable
	{
		public readonly string Root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
		private readonly object m_store = BaseConfig.PVRegKey.GetValue("MessagingStore");

		public MessagingStore()
		{
			Directory.CreateDirectory(Root);
			BaseConfig.PVRegKey.SetValue("MessagingStore", Path("store"));
			Write("store/localhost/system.txt", "Domain = mm.example.com", "Version = 5.2", "PostMaster = postmaster@mm.example.com",
				"AudioFormat = 0 G.711 mu-law", "TrustedServer = ts", "Password = secret");
			Subscriber("100", "1111");
			Subscriber("200", "2222");
			Write("store/localhost/100/Messages/00000001/header.txt", "Message-Context = voice-message", "Date = " + DateTime.Now.AddDays(-1).ToString("r"),
				"Subject = Voice Message from 5551234", "From = \"Bob\" <5551234@mm.example.com>", "To = <100@mm.example.com>", "Status = seen");
			Wave("store/localhost/100/Messages/00000001/0-Audio-message.wav", 8000);
			Wave("store/localhost/100/Greetings/0.wav", 4000);
			Wave("store/localhost/100/Greetings/1.wav", 2000);
			Wave("store/localhost/100/RecordedName.wav", 1000);
			Log.Instance().Clear();
		}

		public void Dispose()
		{
			if (m_store == null)
			{
				BaseConfig.PVRegKey.DeleteValue("MessagingStore", false);
			}
			else
			{
				BaseConfig.PVRegKey.SetValue("MessagingStore", m_store);
			}
			Directory.Delete(Root, true);
		}

		public string Path(string relative)
		{
			return System.IO.Path.Combine(Root, relative);
		}

		public void Subscriber(string mailbox, string password)
		{
			Write("store/localhost/" + mailbox + "/subscriber.txt", "Password = " + password, "MailAddress = " + mailbox + "@mm.example.com",
				"MaxAttachmentSize = 10000000", "umEnableExtendedAbsenceGreeting = false");
		}

		public void Write(string relative, params string[] lines)
		{
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(Path(relative)));
			File.WriteAllLines(Path(relative), lines);
		}

		// A 16-bit mono PCM wav file at 8 kHz with that many samples of a tone.
		public void Wave(string relative, int samples)
		{
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(Path(relative)));
			using (BinaryWriter w = new BinaryWriter(File.Create(Path(relative))))
			{
				w.Write(0x46464952); w.Write(36 + samples * 2); w.Write(0x45564157); w.Write(0x20746d66); w.Write(16);
				w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
				w.Write(0x61746164); w.Write(samples * 2);
				for (int i = 0; i < samples; i++)
				{
					w.Write((short)(8000 * Math.Sin(i * 0.3)));
				}
			}
		}

		public static void Select(DataGridView grid, int row)
		{
			grid.ClearSelection();
			grid.Rows[row].Selected = true;
		}

		// A field of a form (or of one of its bases).
		public static T Field<T>(object owner, string name)
		{
			for (Type type = owner.GetType(); ; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
				if (field != null)
					return (T)field.GetValue(owner);
			}
		}

		// Calls a handler of a form (or of one of its bases) as its control would, or a method
		// with the arguments given.
		public static void Call(object owner, string name, params object[] args)
		{
			object[] call = args.Length > 0 ? args : new object[] { owner, EventArgs.Empty };
			for (Type type = owner.GetType(); ; type = type.BaseType)
			{
				MethodInfo method = type.GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == call.Length);
				if (method != null)
				{
					method.Invoke(owner, call);
					return;
				}
			}
		}

		// Runs a job of an engine until it signals its end, answering its message boxes (and its
		// other dialogs by answer); returns their texts.
		public static List<string> RunJob(Action<EventHandler> onEnd, Action start, Action<System.Windows.Forms.Form> answer = null)
		{
			ManualResetEvent done = new ManualResetEvent(false);
			onEnd((sender, e) => done.Set());
			// A box closed from this thread may be seen twice before it is gone.
			return Dialogs.Run(() =>
			{
				start();
				while (!done.WaitOne(20))
				{
					Application.DoEvents();
				}
			}, answer).Distinct().ToList();
		}
	}
}
