/*
 * Starts ElvaTo.exe under mono as a child process from the test assembly's folder and checks its
 * exit code. For sends, the tests also check what an SMTP server on the loopback address received.
 * That server is netDumbster for a plain mail, or a small hand-written listener when the mail
 * carries an attachment.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using netDumbster.smtp;
using Xunit;

namespace ElvaTo.Tests
{
	// ElvaTo as a process (mono ElvaTo.exe ...) sending to an SMTP server on this machine.
	public class ElvaToTests
	{
		private static int Run(params string[] args)
		{
			string exe = Path.Combine(Path.GetDirectoryName(typeof(ElvaToTests).Assembly.Location), "ElvaTo.exe");
			// Every argument is wrapped in quotes, so a value with spaces such as the subject
			// reaches the program as one argument.
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
				{ UseShellExecute = false, RedirectStandardOutput = true };
			using (Process process = Process.Start(info))
			{
				// Standard output is read to the end before waiting, so the child cannot stall on
				// a full pipe.
				process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return process.ExitCode;
			}
		}

		[Fact]
		public void MailWithCcReachesNetDumbster()
		{
			using (SimpleSmtpServer server = SimpleSmtpServer.Start())
			{
				Assert.Equal(0, Run("-server", "127.0.0.1", "-port", server.Configuration.Port.ToString(), "-from", "pv@example.com",
					"-to", "ann@example.com", "-to", "bob@example.com", "-cc", "carl@example.com", "-subject", "Nightly report", "-body", "See the share."));

				SmtpMessage mail = server.ReceivedEmail.Single();
				Assert.Equal("pv@example.com", mail.FromAddress.Address);
				Assert.Equal(new[] { "ann@example.com", "bob@example.com" }, mail.ToAddresses.Select(a => a.Address));
				Assert.Equal("carl@example.com", mail.CcAddresses.Single().Address);
				Assert.Equal("Nightly report", mail.Subject);
				Assert.Contains("See the share.", mail.MessageParts[0].BodyData);
			}
		}

		// netDumbster cannot take an attachment under Mono (it reads the attachment's Content-ID,
		// which Mono leaves null), so this mail goes to a plain SMTP listener that keeps its data.
		[Fact]
		public void AttachmentSentAsMimePart()
		{
			string attachment = Path.GetTempFileName();
			File.WriteAllText(attachment, "report body");
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			// Plays a minimal SMTP server. It greets with 220 and answers 250 to every command.
			// After DATA it replies 354 and collects lines until the lone "." line. QUIT ends the
			// session with 221, and the task returns the collected message data.
			Task<string> received = Task.Run(() =>
			{
				using (TcpClient client = listener.AcceptTcpClient())
				using (StreamReader reader = new StreamReader(client.GetStream()))
				using (StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
				{
					StringBuilder data = new StringBuilder();
					writer.WriteLine("220 ready");
					for (string line = reader.ReadLine(); line != null && line != "QUIT"; line = reader.ReadLine())
					{
						if (line == "DATA")
						{
							writer.WriteLine("354 go on");
							for (line = reader.ReadLine(); line != "."; line = reader.ReadLine())
								data.AppendLine(line);
						}
						writer.WriteLine("250 ok");
					}
					writer.WriteLine("221 bye");
					return data.ToString();
				}
			});

			Assert.Equal(0, Run("-server", "127.0.0.1", "-port", ((IPEndPoint)listener.LocalEndpoint).Port.ToString(), "-from", "pv@example.com",
				"-to", "ann@example.com", "-subject", "Report", "-body", "Attached.", "-attach", attachment));

			// Waits at most 30 seconds for the session to end, so a stalled send fails the test
			// instead of hanging it.
			Assert.True(received.Wait(30000));
			listener.Stop();
			Assert.Contains("filename=" + Path.GetFileName(attachment), received.Result);
			// The attachment's text must appear Base64-encoded in the MIME part.
			Assert.Contains(Convert.ToBase64String(Encoding.ASCII.GetBytes("report body")), received.Result);
			File.Delete(attachment);
		}

		// Without a sender, or with an option it does not know or a port that is not a number, nothing is sent: -1.
		[Fact]
		public void InvalidInputGivesMinusOne()
		{
			// A return of -1 reads back as 255, since the process exit status keeps only its low 8
			// bits.
			Assert.Equal(255, Run("-server", "127.0.0.1", "-to", "ann@example.com"));
			Assert.Equal(255, Run("-server", "127.0.0.1", "-from", "pv@example.com", "-to", "ann@example.com", "-bcc", "bob@example.com"));
			Assert.Equal(255, Run("-server", "127.0.0.1", "-port", "smtp", "-from", "pv@example.com", "-to", "ann@example.com"));
		}

		[Fact]
		public void NoServerGivesOne()
		{
			// Binding port 0 gets a free port; stopping the listener leaves nothing there, so the
			// connection fails and the program returns 1.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();

			Assert.Equal(1, Run("-server", "127.0.0.1", "-port", port.ToString(), "-from", "pv@example.com", "-to", "ann@example.com"));
		}
	}
}
