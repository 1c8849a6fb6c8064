/*
 * Serves canned Officelinx web API replies over HTTPS on a free loopback port. The constructor
 * picks the port, makes a certificate named for it, has cert-sync trust it, and records every file
 * it adds so Dispose can delete them after closing the listener. A background thread answers each
 * request through Answer. Login checks the credentials and returns a fixed token, and requests
 * without that token get 401. Non-GET requests are recorded in Changes and answered ok unless
 * their path is FailPath, and GETs return fixed JSON for company 7 and its mailboxes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using ProVision.Tests;

namespace Messaging.Tests
{
	// An Officelinx web API on this machine, over HTTPS with a certificate made here (Mono's
	// HttpListener takes it from ~/.config/.mono/httplistener; the user's Mono trust store trusts
	// it while the server runs). User admin/secret; company Acme (7) with mailboxes 300 (a
	// message, a greeting and a recorded name) and 400. It keeps the requests that change data.
	public class OLServer : IDisposable
	{
		public readonly string Host;
		public readonly List<string> Changes = new List<string>();
		public string FailPath;
		private readonly HttpListener m_listener = new HttpListener();
		private readonly List<string> m_files = new List<string>();

		public OLServer()
		{
			// Binding to port 0 lets the system pick a free port; the probe is stopped at once so
			// the listener can take that port.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Host = "127.0.0.1:" + port;

			string config = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			string certs = Path.Combine(config, ".mono/httplistener");
			Directory.CreateDirectory(certs);
			string cer = Path.Combine(certs, port + ".cer");
			// A name of its own (the port), so that a certificate a killed run left trusted is not taken for it.
			Certificate.Make(cer, "CN=127.0.0.1,OU=" + port);
			m_files.Add(cer);
			m_files.Add(Path.ChangeExtension(cer, ".pvk"));
			string trust = Path.Combine(config, ".mono/new-certs/Trust");
			// The trust folder is listed before cert-sync runs, so the difference afterwards is
			// exactly the files added for this run.
			string[] trusted = Directory.Exists(trust) ? Directory.GetFiles(trust) : new string[0];
			string pem = Path.GetTempFileName();
			// The certificate's bytes are wrapped as PEM for cert-sync, which is given a temporary
			// file and not the .cer itself.
			File.WriteAllText(pem, "-----BEGIN CERTIFICATE-----\n" + Convert.ToBase64String(File.ReadAllBytes(cer), Base64FormattingOptions.InsertLineBreaks) + "\n-----END CERTIFICATE-----\n");
			Certificate.Run("cert-sync", "--quiet --user \"" + pem + "\"");
			File.Delete(pem);
			m_files.AddRange(Directory.GetFiles(trust).Except(trusted));

			m_listener.Prefixes.Add("https://" + Host + "/ucwebapi/api/1.0/");
			m_listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public void Dispose()
		{
			m_listener.Close();
			m_files.ForEach(File.Delete);
		}

		private void Serve()
		{
			// Closing the listener in Dispose ends the loop: a HttpListenerException from
			// GetContext returns from the thread.
			while (m_listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = m_listener.GetContext();
				}
				catch (HttpListenerException)
				{
					return;
				}
				string body = new StreamReader(context.Request.InputStream).ReadToEnd();
				int status = 200;
				string reply = Answer(context.Request, body, ref status);
				context.Response.StatusCode = status;
				byte[] data = Encoding.UTF8.GetBytes(reply);
				context.Response.OutputStream.Write(data, 0, data.Length);
				context.Response.Close();
			}
		}

		private string Answer(HttpListenerRequest request, string body, ref int status)
		{
			// The path is made relative to the prefix, e.g. /ucwebapi/api/1.0/companies becomes
			// "companies".
			string path = request.Url.AbsolutePath.Substring("/ucwebapi/api/1.0/".Length);
			if (path == "login/native")
			{
				JObject login = JObject.Parse(body);
				if ((string)login["UserName"] == "admin" && (string)login["Password"] == "secret")
				{
					return "{\"token\":\"jwt-1\"}";
				}
				status = 401;
				return "{\"message\":\"bad user or password\"}";
			}
			// Paths under messages/mailboxes/ always get 404, even before the token is checked.
			if (path.StartsWith("messages/mailboxes/"))
			{
				status = 404;
				return "{}";
			}
			if (request.Headers["Authorization"] != "Bearer jwt-1")
			{
				status = 401;
				return "{}";
			}
			if (request.HttpMethod != "GET")
			{
				// Locked because the test thread reads the list while this thread adds to it.
				lock (Changes)
				{
					Changes.Add(request.HttpMethod + " " + path + " " + body);
				}
				// The change is recorded first, so a test that sets FailPath can see the request
				// that got the 500.
				if (path == FailPath)
				{
					status = 500;
					return "{\"message\":\"cannot store\"}";
				}
				return "{\"result\":\"ok\"}";
			}
			string search = request.QueryString["search"];
			switch (path)
			{
				case "companies":
					return "{\"data\":[{\"ID\":\"7\",\"Name\":\"Acme\"}]}";
				case "mailboxes/7":
					return search == null || search == "username=300@ol.example.com"
						? "{\"data\":[{\"ID\":\"1300\",\"MailboxNo\":\"300\"}" + (search == null ? ",{\"ID\":\"1400\",\"MailboxNo\":\"400\"}" : "") + "]}"
						: "{\"data\":[]}";
				case "companies/7/users/1300":
				case "companies/7/users/1400":
					// The last three characters give the mailbox number, e.g. users/1400 gives
					// "400" and the ID "1400".
					string number = path.Substring(path.Length - 3);
					return "{\"ID\":\"1" + number + "\",\"MailboxNo\":\"" + number + "\",\"UserName\":\"" + number + "@ol.example.com\",\"FirstName\":\"Ann\",\"LastName\":\"Lee\",\"Tutorial\":\"true\"}";
				case "companies/7/users/1400/locations":
					return "{\"data\":[{\"LocID\":\"1\",\"LocName\":\"In Office\"},{\"LocID\":\"6\",\"LocName\":\"Extended Absence\"}]}";
				case "mailboxes/1400/folders":
					return "{\"data\":[{\"ID\":\"11\",\"Name\":\"Inbox\"},{\"ID\":\"12\",\"Name\":\"Outbox\"}]}";
				case "user/messages/mailboxes/1300":
					// The message is dated one day back, in the yyyyMMddHHmmss form.
					string date = DateTime.Now.AddDays(-1).ToString("yyyyMMddHHmmss");
					return "{\"data\":[{\"FileName\":\"msg1\",\"FileType\":\"4\",\"FileSize\":\"16\",\"DeliveryDate\":\"" + date + "\",\"DateTimeCreated\":\"" + date +
						"\",\"Subject\":\"Hello\",\"Read\":\"false\",\"Urgent\":\"true\",\"Private\":\"false\",\"Status\":\"0\",\"Addresses\":[" +
						"{\"MsgAddress\":\"1300\",\"MsgAddrType\":\"1\",\"MsgAddrCateg\":\"1\",\"MsgAddrDispName\":\"Ann Lee\"}," +
						"{\"MsgAddress\":\"5551234\",\"MsgAddrType\":\"5\",\"MsgAddrCateg\":\"0\",\"MsgAddrDispName\":\"5551234\"}]}]}";
				case "mbxgreetings/1300/greetings":
					return "{\"data\":[{\"GreetingFileName\":\"g1\",\"GreetingName\":\"External Personal\",\"GreetingType\":\"1\"}," +
						"{\"GreetingFileName\":\"n1\",\"GreetingName\":\"Name\",\"GreetingType\":\"3\"}]}";
			}
			// Other mailboxes get an empty list of messages or greetings rather than 404.
			if (path.StartsWith("user/messages/mailboxes/") || path.StartsWith("mbxgreetings/"))
			{
				return "{\"data\":[]}";
			}
			status = 404;
			return "{}";
		}
	}
}
