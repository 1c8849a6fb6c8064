/*
 * Answers SOAP requests for the user operations the tool calls, from fixed data. The constructor
 * picks a free port, writes a certificate named after that port into the listener's certificate
 * folder, listens on the UserService prefix and serves on a background thread. Each request is
 * checked for basic authentication; the operation name and its parameters are read from the body,
 * Answer builds the response element and Envelope wraps it. Dispose closes the listener, which
 * ends the serving loop, and deletes the certificate and key files.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using ProVision.Tests;

namespace AS5300MT.Tests
{
	// An AS5300 user service on this machine, over HTTPS with a certificate made here (Mono's
	// HttpListener takes it from ~/.config/.mono/httplistener), as Messaging.Tests' OLServer does.
	// User admin/secret; domain example.com with users 1001 (Anne Smith, en_US, America/New_York) and
	// 1002 (Bob Jones, de_DE, Europe/Berlin), devices dev-a (1001's) and dev-b (1002's).
	public class AS5300Server : IDisposable
	{
		public readonly string Host;
		public readonly string Port;
		private readonly HttpListener m_listener = new HttpListener();
		private readonly string m_cer;

		public AS5300Server()
		{
			int port = FreePort();
			Host = "127.0.0.1";
			Port = port.ToString();

			string certs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono/httplistener");
			Directory.CreateDirectory(certs);
			// Named after the port, so the listener finds the certificate for that port.
			m_cer = Path.Combine(certs, port + ".cer");
			Certificate.Make(m_cer, "CN=127.0.0.1");

			m_listener.Prefixes.Add("https://" + Host + ":" + Port + "/UserService/");
			m_listener.Start();
			// A background thread, so a loop still blocked in GetContext doesn't keep the test
			// process alive.
			new Thread(Serve) { IsBackground = true }.Start();
		}

		// A free port that fits the main form's port box (a short).
		public static int FreePort()
		{
			// Random.Next excludes its upper bound, so ports run from 20000 to 31999, all below
			// 32767.
			Random random = new Random();
			while (true)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, random.Next(20000, 32000));
				try
				{
					// Start throws SocketException when the port is taken; the catch below then
					// tries another random port.
					probe.Start();
					int port = ((IPEndPoint)probe.LocalEndpoint).Port;
					probe.Stop();
					return port;
				}
				catch (SocketException)
				{
				}
			}
		}

		public void Dispose()
		{
			m_listener.Close();
			File.Delete(m_cer);
			// The key file lies beside the certificate with the same name and a .pvk extension.
			File.Delete(Path.ChangeExtension(m_cer, ".pvk"));
		}

		private void Serve()
		{
			while (m_listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = m_listener.GetContext();
				}
				catch (HttpListenerException)
				{
					// An HttpListenerException, as when Dispose closes the listener, ends the
					// thread.
					return;
				}
				string reply = "";
				// The expected header is built from admin:secret; any other or missing header gets
				// 401 and an empty body.
				if (context.Request.Headers["Authorization"] != "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("admin:secret")))
				{
					context.Response.StatusCode = 401;
				}
				else
				{
					XmlDocument request = new XmlDocument();
					request.Load(context.Request.InputStream);
					// Under the envelope, LastChild is the Body and its first child is the
					// operation element, whose name selects the answer.
					XmlElement operation = (XmlElement)request.DocumentElement.LastChild.FirstChild;
					// Parameter elements are keyed by name; two with the same name would make
					// ToDictionary throw.
					reply = Envelope(Answer(operation.LocalName, operation.ChildNodes.Cast<XmlNode>().ToDictionary(n => n.Name, n => n.InnerText)));
				}
				byte[] data = Encoding.UTF8.GetBytes(reply);
				context.Response.OutputStream.Write(data, 0, data.Length);
				context.Response.Close();
			}
		}

		private static string Answer(string operation, System.Collections.Generic.Dictionary<string, string> parameters)
		{
			string response = "<ns1:" + operation + "Response xmlns:ns1=\"urn:as5300:user\">";
			switch (operation)
			{
				case "getUsersByDomain":
					// Only example.com from startIndex 0 returns users, so any later page, or any
					// other domain, is empty.
					if (parameters["domainName"] != "example.com" || parameters["startIndex"] != "0")
						return response + "</ns1:" + operation + "Response>";
					// Users, locales and time zones are multiRef elements joined by href ids; for
					// example, id0 (1001) points at id2 (en_US) and id3 (America/New_York).
					return response + "<getUsersByDomainReturn href=\"#id0\"/><getUsersByDomainReturn href=\"#id1\"/></ns1:getUsersByDomainResponse>" +
						User("id0", "1001@example.com", "Anne", "Smith", "id2", "id3") + User("id1", "1002@example.com", "Bob", "Jones", "id4", "id5") +
						NaturalKey("id2", "LocaleNaturalKeyDO", "en_US") + NaturalKey("id3", "TimeZoneNaturalKeyDO", "America/New_York") +
						NaturalKey("id4", "LocaleNaturalKeyDO", "de_DE") + NaturalKey("id5", "TimeZoneNaturalKeyDO", "Europe/Berlin");
				case "getDevicesInDomain":
					return response + Return(operation, "dev-a", "dev-b");
				case "getUserDirectoryNumber":
					return response + Return(operation, "+1 555 0" + parameters["loginName"].Substring(0, 4));
				case "getUserAlias":
					return response + Return(operation, parameters["loginName"] == "1001@example.com" ? "anne" : "");
				case "getUsersForDevice":
					return response + Return(operation, parameters["deviceName"] == "dev-a" ? "1001@example.com" : "1002@example.com");
			}
			// An unknown operation gets an empty response element.
			return response + "</ns1:" + operation + "Response>";
		}

		private static string Return(string operation, params string[] items)
		{
			// Also closes the Response element that the caller opened.
			return "<" + operation + "Return>" + string.Concat(items.Select(i => "<item>" + i + "</item>")) + "</" + operation + "Return></ns1:" + operation + "Response>";
		}

		private static string User(string id, string name, string first, string last, string locale, string timezone)
		{
			return "<multiRef id=\"" + id + "\" xsi:type=\"ns2:UserDO\" xmlns:ns2=\"urn:as5300:user\"><name>" + name + "</name><firstName>" + first + "</firstName><lastName>" + last +
				"</lastName><locale href=\"#" + locale + "\"/><timezone href=\"#" + timezone + "\"/></multiRef>";
		}

		private static string NaturalKey(string id, string type, string name)
		{
			return "<multiRef id=\"" + id + "\" xsi:type=\"ns2:" + type + "\" xmlns:ns2=\"urn:as5300:user\"><name>" + name + "</name></multiRef>";
		}

		private static string Envelope(string body)
		{
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" " +
				"xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><soapenv:Body>" + body + "</soapenv:Body></soapenv:Envelope>";
		}
	}
}
